/*
 * Reads daily reports (RD) and the data needed to edit them, using three sources: an entity query
 * service over the RD context, a shared lookup service for drivers, periods and flag statuses, and
 * a Dapper repository that runs raw SQL. The grid path calls two stored procedures, one for the
 * total count and one for a single page, and maps each page row to a grid item. The editing paths
 * build an RDEdicao for a manual, edited-automatic or automatic report, or for a template. Each of
 * them first collects macro-tree positions, loads the child options of every position into one
 * dictionary, and then turns the apontamentos into functions whose rows point at those option
 * lists. Smaller methods answer history, vehicle, sector, closing-check and odometer queries, and
 * Dispose releases the two injected domain services.
 */
using Contexto.RD.DB;
using Contexto.RD.Entidades;
using Contexto.RD.Tipos;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.ObjetoValor;
using Dominio.EditorRD.Contratos.Dados;
using Dominio.EditorRD.Especificacao;
using Dominio.EditorRD.Enumeradores;
using Dominio.EditorRD.ObjetoValor;
using Dominio.EditorRD.ObjetoValor.EdicaoRD;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.EditorRD.Servicos.Dados
{
    /// <summary>
    /// Servicos de dados de consulta do Editor de RD com base de dados de banco.
    /// </summary>
    public sealed partial class EditorRDConsultaServicoDadosBD : IEditorRDConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Entity query service over the RD context. It supplies whole-table loads, lookups by
        /// code, specification queries and stored procedure calls, and most methods here go through
        /// it.
        /// </summary>
        private readonly IConsultaEntidadesDominioServico<ContextoRD> _servicoBD;
        /// <summary>
        /// Shared lookups used by this class: drivers and periods by company, and the flag status
        /// list. It is one of the two services that Dispose releases.
        /// </summary>
        private readonly IComumConsultaServicoDados _servicoComum;
        /// <summary>
        /// Runs raw SQL strings. It serves the filter lists, the check for an active manual sector
        /// and the odometer reading.
        /// </summary>
        private readonly IRepositoryDapper _repositoryDapper;

        /// <summary>
        /// The three dependencies are stored as given, with no checks. Dispose tests the first two
        /// for null before it releases them.
        /// </summary>
        public EditorRDConsultaServicoDadosBD(IConsultaEntidadesDominioServico<ContextoRD> servicoBD, IComumConsultaServicoDados servicoComum, IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servicoBD;
            _servicoComum = servicoComum;
            _repositoryDapper = repositoryDapper;
        }

        /// <summary>
        /// Returns one page of the report grid together with the total number of matches. filtro
        /// must not be null, because its members are read directly. The boolean filter flags go to
        /// the procedures as the strings "T" or "F". take and skip affect only the second procedure
        /// call.
        /// </summary>
        public ItemGridCount<RDItemGrid> CarregarRelatoriosDiariosProcedure(int codigoEmpresa, int take, int skip, ObjetoFiltro filtro, int codigoUsuario)
        {
            // Plates and fleet identifiers go to the procedure together as one ";"-separated
            // VEICULOS list. When only Frota is set, the string starts with ";".
            string placa = null;
            // Example: Placa ["ABC1234", "XYZ9876"] and Frota ["F10"] give "ABC1234;XYZ9876;F10".
            // With both null, VEICULOS stays null.
            if (filtro.Placa != null)
                placa = String.Join(";", filtro.Placa);
            if (filtro.Frota != null)
                placa += ";" + String.Join(";", filtro.Frota);

            // The keys are the procedure parameter names. Null values for NUMERO_RD, VEICULOS or
            // SETORES are placed in the dictionary as null. Sectors are joined with ";" in the
            // same way as plates.
            var parametros = new Dictionary<string, object>()
            {
                {"CODIGO_EMPRESA", codigoEmpresa },
                {"CODIGO_USUARIO", codigoUsuario },
                {"DATA_PARAMETRO", filtro.DataExecucao },
                {"NUMERO_RD", filtro.NumeroRD },
                {"VEICULOS", placa },
                {"SETORES", filtro.Setor != null ? string.Join(";", filtro.Setor) : null},
                {"FINALIZADA",filtro.Finalizada ? "T": "F"  },
                {"HOMOLOGADA",filtro.Homologada? "T": "F"   },
                {"NAO_HOMOLOGADA", filtro.NaoHomologada ? "T": "F" },
                {"REPROVADA", filtro.Reprovada ? "T": "F"   },
                {"NAO_REPROVADA", filtro.NaoReprovada ? "T": "F" }
            };

            // The total count runs before TAKE_ and SKIP_ are added, so it counts every matching
            // report and not just the current page. First() throws if the procedure returns no
            // rows.
            var procQtd = _servicoBD.ExecutarProcedure<RdQuantidade>("PROC_CARREGAR_QTD_RD", parametros).ToList();
            // Grid starts empty and is filled from the page rows below. Quantidade holds the total
            // from the count procedure, not the number of rows on this page.
            var retorno = new ItemGridCount<RDItemGrid>
            {
                Grid =  new List<RDItemGrid>(),
                Quantidade = procQtd.First().Quantidade
            };

            // Adding these keys to the same dictionary means a second call with this same
            // dictionary would throw on the duplicate key.
            parametros.Add("TAKE_", take);
            parametros.Add("SKIP_", skip);
            // The page procedure gets the same filter keys plus TAKE_ and SKIP_. Its rows are
            // turned into a list so they can be walked twice below.
            var procGrid = _servicoBD.ExecutarProcedure<RdItemProc>("PROC_CARREGAR_RELATORIOS_DIARIO", parametros).ToList();

            var tabelaRepositorio = _servicoBD.CarregarTodos<TabelaRepositorio>().AsQueryable();
            var tabelaRepositorioCampo = _servicoBD.CarregarTodos<TabelaRepositorioCampo>().AsQueryable();
            var macroArvore = _servicoBD.CarregarTodos<MacroArvore>().AsQueryable();
            var operacoesStatusSetores = _servicoBD.CarregarTodos<OperacoesStatusSetores>().AsQueryable();
            var flagStatus = _servicoBD.CarregarTodos<FlagStatus>().AsQueryable();
            var flagTipo = _servicoBD.CarregarTodos<FlagTipo>().AsQueryable();
            var flagTecnologia = _servicoBD.CarregarTodos<FlagTecnologia>().AsQueryable();
            // Drivers are deduplicated by Matricula, so each registration appears only once.
            var nomeMotoristas = _servicoComum.CarregarMotoristas(codigoEmpresa).DistinctBy(x => x.Matricula).ToList();
            var setoresManuaisConfiguracoes = _servicoBD.CarregarTodos<SetorManualConfiguracao>().AsQueryable();
            // The company's periods are matched to rows by CodigoSetor in the second pass below.
            var periodos = _servicoComum.CarregarPeriodos(codigoEmpresa);
        
            procGrid.ForEach(rd => {            
                // Each procedure row becomes one grid item, in the same order as the rows. Text
                // fields that come back null become empty strings. Homologado and Origem are cast
                // straight to their enums, and DescOrigem is copied as is.
                retorno.Grid.Add(new RDItemGrid
                {
                    Agenda = rd.Agenda ?? string.Empty,
                    Codigo = rd.Codigo,
                    CodigoAgenda = rd.CodigoAgenda,
                    CodigoEmpresa = rd.CodigoEmpresa,
                    CodigoSetor = rd.CodigoSetor,
                    CodigoSetorRealizado = rd.CodigoSetorRealizado,
                    CodigoVeiculo = rd.CodigoVeiculo,
                    Controle = rd.Controle,
                    DataHora = rd.DataHora,
                    DataHoraFim = rd.DataHoraFim,
                    DataHoraInicio = rd.DataHoraInicio,
                    DataHoraModificado = rd.DataModificado,
                    DescricaoSetor = rd.DescricaoSetor ?? string.Empty,
                    Homologada = (TiposLogicos)rd.Homologado,
                    IdentificadorVeiculo = rd.IdentificadorVeiculo ?? string.Empty,
                    MatriculaMotorista = rd.MatriculaMotorista ?? string.Empty,
                    NomeMotorista = rd.NomeMotorista ?? string.Empty,
                    NomeRegional = rd.Regional ?? string.Empty,
                    Origem = rd.DescOrigem,
                    PlacaVeiculo = rd.PlacaVeiculo ?? string.Empty,
                    Status = rd.Status,
                    Reprovado = rd.Reprovado,
                    TipoOrigem = (TipoOrigem)rd.Origem
                });
            });

            // This step sets Periodo on the procedure rows after the grid items have already been
            // copied from them.
            procGrid.ForEach(rd => {
                // The first period whose CodigoSetor equals the row's sector is used. A row with
                // no matching period gets an empty string.
                rd.Periodo = periodos.FirstOrDefault(p => p.CodigoSetor == rd.CodigoSetor)?.Descricao ?? string.Empty;
            });

            return retorno;
        
        }

        /// <summary>
        /// Retorna uma lista com as operações que podem ser selecionadas para apontamento.
        /// </summary>
        /// <param name="codigoEmpresa">Parâmetro referente ao código da empresa</param>
        /// <returns>Lista de itens de operações</returns>
        public IEnumerable<ItemCheckbox> CarregarOperacoes(int codigoEmpresa)
        {
            // The specification selects the company's operations. Each match is reduced to its
            // code and description.
            var especificacao = EspecificacaoEditorRD.CarregarOperacoes(codigoEmpresa);
            var operacoes = _servicoBD.CarregarPorEspecificacoes<Operacoes>(especificacao);
            // Select is deferred, so the mapping runs every time the caller enumerates the result.
            // CarregarRDEdicaoManual searches it once with FirstOrDefault.
            return operacoes.Select(o => new ItemCheckbox { Codigo = o.Codigo, Descricao = o.Descricao });
        }

        /// <summary>
        /// Retorna uma lista com as macros baseadas na operação selecionada para apontamento.
        /// </summary>
        /// <param name="codigoOperacao">Parâmetro referente ao código da Operação</param>
        /// <param name="todas">Parâmetro referente a se deseja retornar todos os macros</param>
        /// <returns>Lista de itens de macros</returns>
        public IEnumerable<ItemCheckbox> CarregarMacros(int codigoOperacao, bool todas)
        {
            // The todas flag goes into the specification and also picks the label format below:
            // plain descriptions when it is false, and descriptions with status and time when it
            // is true.
            var especificacao = EspecificacaoEditorRD.CarregarMacrosPorOperacao(codigoOperacao, todas);
            var macros = _servicoBD.CarregarPorEspecificacoes<Macros>(especificacao);
            if (!todas)
                return macros.Select(o => new ItemCheckbox { Codigo = o.Codigo, Descricao = o.Descricao });
            else
                return macros.Select(o =>
                {
                    var retorno = new ItemCheckbox();
                    retorno.Codigo = o.Codigo;
                    // The status letter becomes a label: "V" is in force, "F" is finished, and
                    // anything else counts as being edited. The activation time is added only when
                    // it exists.
                    retorno.Descricao = o.DataHoraAtivacao != null ? o.Descricao + " - " + (o.Status.Trim().Equals("V") ? "EM VIGÊNCIA" : o.Status.Trim().Equals("F") ? "FINALIZADA" : "EM EDIÇÃO") + " - " + o.DataHoraAtivacao.Value.ToString("dd/MM/yyyy HH:mm") : o.Descricao + " - " + (o.Status.Trim().Equals("V") ? "EM VIGÊNCIA" : o.Status.Trim().Equals("F") ? "FINALIZADA" : "EM EDIÇÃO");
                    return retorno;
                });
        }

        /// <summary>
        /// Retorna uma lista com os itens de veículos.
        /// </summary>
        /// <param name="codigoEmpresa">Parâmetro referente ao Código da Empresa</param>
        /// <returns>Lista de Itens de veículos</returns>
        public IEnumerable<RDVeiculos> CarregarVeiculos(int codigoEmpresa)
        {
            // Only vehicles of this company whose Apagado flag equals "F" are kept. The whole
            // table is requested and then filtered through AsQueryable.
            var veiculos = _servicoBD
                                .CarregarTodos<Veiculo>()
                                .AsQueryable()
                                .Where(r => r.CodigoEmpresa.Equals(codigoEmpresa) && r.Apagado.Equals("F"));
            // Count enumerates the filter once and the Select enumerates it again. The result is
            // always a concrete list, which is empty when nothing matches.
            if (veiculos != null && veiculos.Count() > 0)
                return veiculos
                        .Select(r => new RDVeiculos
                        {
                            Codigo = r.Codigo,
                            Identificador = r.Identificador,
                            Descricao = r.Descricao,
                            Placa = r.Placa
                        }).ToList();
            else
                return new List<RDVeiculos>();
        }

        /// <summary>
        /// Retorna uma lista com os itens de funções considerando o código do Macro.
        /// </summary>
        /// <param name="codigoMacro">Parâmetro referente ao Código do Macro</param>
        /// <returns>Lista de itens de funções</returns>
        public IEnumerable<RDApontamento> CarregarFuncoes(int codigoMacro) => CarregarFuncoes(codigoMacro, null);
        /// <summary>
        /// When a preloaded tree is passed, only its rows of type Funcao for this macro with
        /// Apagado "F" are mapped. The public overload passes null, so that path always reads the
        /// table.
        /// </summary>
        private IEnumerable<RDApontamento> CarregarFuncoes(int codigoMacro, IEnumerable<MacroArvore> macroArvores = null)
        {
            // Tipo is compared with the description text of TipoApontamento.Funcao, not with the
            // enum value.
            var tipoApontamento = TipoApontamento.Funcao.Descricao();
            var retorno = macroArvores?.Where(r => r.CodigoMacro == codigoMacro && r.Tipo.Equals(tipoApontamento) && r.Apagado.Equals("F")).Select(r => new RDApontamento
            {
                Codigo = r.Codigo,
                Descricao = r.Descricao,
                Posicao = r.Posicao
            }).ToList();

            // The fallback runs when no tree was passed in or when the given tree matched
            // something. An empty match from the given tree is returned as is.
            if (retorno == null || retorno.Any())
                retorno = _servicoBD
                            .CarregarTodos<MacroArvore>()
                            .AsQueryable()
                            .Where(r => r.CodigoMacro == codigoMacro && r.Tipo.Equals(tipoApontamento) && r.Apagado.Equals("F"))
                            .Select(r => new RDApontamento
                            {
                                Codigo = r.Codigo,
                                Descricao = r.Descricao,
                                Posicao = r.Posicao
                            }).ToList();

            return retorno;
        }

        /// <summary>
        /// Carrega as atividades com base na posição informada.
        /// </summary>
        /// <param name="codigoMacro">Código da macro</param>
        /// <param name="posicao">Posição informada</param>
        /// <returns>Lista de atividades</returns>
        public IEnumerable<RDApontamento> CarregarAtividadesPorPosicao(int codigoMacro, string posicao)
        {
            // Children sit exactly two characters deeper than their parent's position. Example:
            // for position "0102" only trimmed positions of length 4 that start with "0102" match,
            // such as "010201".
            var numeroPosicoes = posicao.Trim().Length + 2;
            // Example: posicao "0102" gives numeroPosicoes 6. "010201" and "010299" match, while
            // "0102" itself and "01020101" do not. A null posicao throws at Trim.
            var lista = _servicoBD
                            .CarregarTodos<MacroArvore>()
                            .AsQueryable()
                            .Where(r => r.CodigoMacro == codigoMacro && r.Posicao.Trim() != null && r.Posicao.Trim() != string.Empty && r.Posicao.Trim().Length == numeroPosicoes && r.Posicao.Trim().StartsWith(posicao));
            // The result is always a list, which is empty when the position has no children.
            // Callers store it per position and never receive null.
            if (lista != null && lista.Count() > 0)
                return lista.Select(r => new RDApontamento
                {
                    Codigo = r.Codigo,
                    Descricao = r.Descricao,
                    Posicao = r.Posicao,
                    Status = r.Status,
                    Valor = r.Valor
                })
                            .ToList();
            else
                return new List<RDApontamento>();
        }

        /// <summary>
        /// Retorna o código único do setor manual através do código do veículo e data de execução.
        /// </summary>
        /// <param name="codigoVeiculo">Código do Veículo.</param>
        /// <param name="dataExecucao">Data da Execução.</param>
        /// <returns>String com o código único.</returns>
        public string GerarCodigoUnicoPorRD(int codigoVeiculo, DateTime dataExecucao)
        {
            // Only the date part is compared, so every manual sector of this vehicle on the same
            // calendar day counts toward the sequence, whatever its time.
            var data = dataExecucao.Date;
            var setorManual = _servicoBD.CarregarTodos<SetorManual>().AsQueryable();
            // The Controle values of those sectors are the codes already issued for this vehicle
            // and day.
            var setoresManuais = setorManual.Where(sm => sm.CodigoVeiculo == codigoVeiculo && sm.DataExecucao == data).Select(sm => sm.Controle).ToList();

            // With no earlier code the counter starts at 1, which gives the suffix M01 after the
            // yyMMdd date.
            int contador = 1;
            if (setoresManuais.Any())
                contador = setoresManuais.Max(x => int.Parse(x.Substring(x.Length - 2))) + 1;

            // The counter reads the last two characters of every Controle saved for this vehicle
            // and day, so each one must end in two digits. Example: a report on 2024-03-07 whose
            // existing codes end in 01 and 02 gets "240307M03". From 100 the D2 format writes
            // three digits, and the next read takes only the last two.
            return string.Format("{0}M{1,2:D2}", dataExecucao.ToString("yyMMdd"), contador);
        }

        /// <summary>
        /// Faz o dispose dos serviços.
        /// </summary>
        public void Dispose()
        {
            // Only the two injected services are released here. The Dapper repository is not
            // disposed by this class.
            if (_servicoBD != null)
                _servicoBD.Dispose();
            if (_servicoComum != null)
                _servicoComum.Dispose();
        }

        /// <summary>
        /// Builds the filter choices open to a user. Vehicles are reached through the user's
        /// control groups and sectors through the user's sector groups, and both are limited to the
        /// company.
        /// </summary>
        public RDItemFiltro CarregarItensFiltro(int codigoUsuario, int codigoEmpresa)
        {
            // Vehicles come from the user's control groups. DISTINCT removes repeats when a
            // vehicle belongs to several of the same user's groups.
            var queryVeiculos = @"SELECT DISTINCT V.CODIGO, V.IDENTIFICADOR, V.PLACA, V.DESCRICAO, V.CODIGOTIPO
                                 FROM VEICULOS V
                                 JOIN GRUPOSCONTROLE_VEICULOS GCV ON V.CODIGO = GCV.CODIGOVEICULO
                                 JOIN USUARIOS_GRUPOSCONTROLE UGC ON GCV.CODIGOGRUPOCONTROLE = UGC.CODIGOGRUPOCONTROLE
                                 WHERE UGC.CODIGOUSUARIO = @codigoUsuario AND V.CODIGOEMPRESA = @codigoEmpresa";

            // Sectors are reached through operation-sector links and the user's sector groups. The
            // company is checked on the operation, not on the sector itself.
            var querySetores = @"SELECT DISTINCT S.CODIGO, S.DESCRICAO, S.APELIDO
                                FROM SETORES S
                                JOIN OPERACOES_SETORES OS ON S.CODIGO = OS.CODIGOSETOR
                                JOIN SETORES_GRUPOS_SETORES SGS ON OS.CODIGO = SGS.CODIGOSETOROPERACAO
                                JOIN USUARIOS_GRUPOS_SETOR UGS ON SGS.CODIGOGRUPO = UGS.CODIGOGRUPO
                                JOIN OPERACOES O ON OS.CODIGOOPERACAO = O.CODIGO
                                WHERE UGS.CODIGOUSUARIO = @codigoUsuario AND O.CODIGOEMPRESA = @codigoEmpresa;";

            // Both queries take named parameters from an anonymous object, so the user and company
            // values are sent as parameters and not written into the SQL text.
            var veiculos = _repositoryDapper.GetList<VeiculoCache>(queryVeiculos, new { codigoUsuario, codigoEmpresa });
            var setores = _repositoryDapper.GetList<SetorCache>(querySetores, new { codigoUsuario, codigoEmpresa });

            // Frota, Placa and Setor are distinct text lists, while the *Cod lists pair each text
            // with its code. FrotaCod and PlacaCod keep one entry per vehicle row, so the same
            // text can appear with different codes.
            return new RDItemFiltro()
            {
                Frota = veiculos.Select(x => x.Identificador).Distinct().ToList(),
                Placa = veiculos.Select(x => x.Placa).Distinct().ToList(),
                Setor = setores.Select(x => x.Descricao).Distinct().ToList(),
                SetorCod = setores.Select(s => new ItemSelecionavel() { Text = s.Descricao, Value = s.Codigo.ToString() }).Distinct().ToList(),
                FrotaCod = veiculos.Select(v => new ItemSelecionavel() { Value = v.Codigo.ToString(), Text = v.Identificador }).ToList(),
                PlacaCod = veiculos.Select(v => new ItemSelecionavel() { Value = v.Codigo.ToString(), Text = v.Placa }).ToList()
            };
        }

        public IEnumerable<ItemCheckbox> CarregarMacroArvore(int codigoMacro)
        {
            // Returns every tree node of the macro, with no filter on Apagado or Tipo. The mapping
            // is deferred and runs when the caller enumerates it.
            var query = _servicoBD.CarregarTodos<MacroArvore>().AsQueryable();
            return query.Where(ma => ma.CodigoMacro.Value == codigoMacro).Select(ma => new ItemCheckbox() { Codigo = ma.Codigo, Descricao = ma.Descricao });
        }

        /// <summary>
        /// Chooses the editing source from origem. Manual and edited-automatic reports are read
        /// from the manual sector tables and automatic reports from the vehicle's apontamentos. Any
        /// other origem gives null.
        /// </summary>
        public RDEdicao CarregarRDEdicao(int codigoEmpresa, int codigo, TipoOrigem origem)
        {
            // An edited automatic report is stored as a manual sector. Its code is first swapped
            // for the manual sector linked to the realised sector, and FirstOrDefault throws when
            // no link exists.
            if (origem == TipoOrigem.Manual || origem == TipoOrigem.AutomaticaEditada)
            {
                if (origem == TipoOrigem.AutomaticaEditada)
                    codigo = _servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRD.CarregarSetorManualPorRealizado(codigo)).FirstOrDefault().Codigo;
                return CarregarRDEdicaoManual(codigoEmpresa, codigo);
            }
            else if (origem == TipoOrigem.Automatica)
                return CarregarRDEdicaoAutomatica(codigoEmpresa, codigo);
            else
                return null;
        }

        /// <summary>
        /// Builds the editing model of a manual sector in three steps: header data, then an option
        /// list per position, then the apontamentos grouped into functions. Returns null when no
        /// manual sector has this code.
        /// </summary>
        private RDEdicao CarregarRDEdicaoManual(int codigoEmpresa, int codigo)
        {
            // Collects every position whose children will be looked up: field positions, function
            // positions and valid-value positions.
            var lista = new List<string>();
            //edição de RD manual
            var setorManual = _servicoBD.CarregarPorCodigo<SetorManual>(codigo);
            if (setorManual != null)
            {
                // The sector's code and its VersaoRecuperacao are both passed to the specification
                // that selects the apontamentos to load.
                var especificacao = EspecificacaoEditorRD.CarregarSetorManualApontamento(setorManual.Codigo, setorManual.VersaoRecuperacao);
                var apontamentos = _servicoBD.CarregarPorEspecificacoes(especificacao).ToList();

                // The vehicle and operation lists are loaded whole and then searched by code. When
                // the sector's vehicle or operation is not found, the header carries null.
                var veiculos = CarregarVeiculos(codigoEmpresa);

                var operacoes = CarregarOperacoes(codigoEmpresa);
                var operacao = operacoes.FirstOrDefault(x => x.Codigo == setorManual.CodigoOperacao);
                // The public overload is used here, so the function options are read from the
                // table and not from a preloaded tree.
                var funcoes = CarregarFuncoes(setorManual.CodigoMacro);
                var veiculo = veiculos.FirstOrDefault(x => x.Codigo == setorManual.CodigoVeiculo);

                // The loaded apontamentos are attached to the entity, because the position
                // collection and the grouping below read them from setorManual.
                setorManual.Apontamentos = apontamentos;
                // Turno and CodigoTurno are copied as stored on the manual sector. The automatic
                // path instead takes them from the company periods.
                var dadosOperacao = new RDDadosOperacao()
                {
                    Controle = setorManual.Controle,
                    DataExecucaoSetorManual = setorManual.DataExecucao,
                    Macro = new ItemCheckbox
                    {
                        Codigo = setorManual.CodigoMacro,
                        Descricao = setorManual.MacroDescricao
                    },
                    Operacao = operacao,
                    Veiculo = veiculo,
                    CodigoRDManual = setorManual.Codigo,
                    CodigoSetorRealizado = setorManual.CodigoSetorRealizado,
                    OpcoesFuncoes = funcoes,
                    Turno = setorManual.Turno,
                    CodigoTurno = setorManual.CodigoTurno
                };

                // Positions are deduplicated only within each category, so a position found in two
                // categories is added to lista twice.
                var posicoesCampos = setorManual.Apontamentos.Where(x => x.MacroPosicaoCampo != null).Select(x => x.MacroPosicaoCampo).Distinct();
                var posicoesFuncoes = setorManual.Apontamentos.Where(x => x.PosicaoMacroFuncao != null).Select(x => x.PosicaoMacroFuncao).Distinct();
                var posicoesValoresValidos = setorManual.Apontamentos.Where(x => x.ValorValidoPosicaoCampo != null).Select(x => x.ValorValidoPosicaoCampo).Distinct();

                lista.AddRange(posicoesCampos);
                lista.AddRange(posicoesFuncoes);
                lista.AddRange(posicoesValoresValidos);

                var posicaoApontamento = new Dictionary<string, IEnumerable<RDApontamento>>();
                // A repeated position is looked up again and overwrites the same key, so each
                // distinct position ends up with one option list.
                lista.ToList().ForEach(p =>
                {
                    // Each lookup reads the tree rows of this macro that sit two characters deeper
                    // than p.
                    posicaoApontamento[p] = CarregarAtividadesPorPosicao(setorManual.CodigoMacro, p);
                });

                // funcao holds the CodigoMacroFuncao of the group being built. Its value 0 means
                // that no group has started yet.
                int funcao = 0;
                var listaApontamentos = new List<RDFuncaoEdicao>();
                RDFuncaoEdicao func = new RDFuncaoEdicao();
                // Apontamentos are sorted by time and grouped into consecutive runs of the same
                // CodigoMacroFuncao. If a function shows up again after another one, it starts a
                // new group.
                setorManual.Apontamentos.OrderBy(c => c.DataHoraApontamento).ToList().ForEach(x =>
                {
                    if (funcao != x.CodigoMacroFuncao)
                    {
                        if (funcao != 0)
                        {
                            // A clone is stored because the same func object is reused and
                            // overwritten for the next group.
                            listaApontamentos.Add((RDFuncaoEdicao)func.Clone());
                        }

                        func.ListaApontamentos = new List<RDFuncaoApontamentoEdicao>();
                        func.CodigoMacroFuncao = x.CodigoMacroFuncao.GetValueOrDefault();
                        func.NomeFuncao = x.NomeMacroFuncao;
                        func.Posicao = x.PosicaoMacroFuncao;
                        // Both this lookup and the ValoresValidos lookup below expect every
                        // position to be a key in posicaoApontamento. A null or missing position
                        // throws here.
                        func.OpcoesApontamentos = posicaoApontamento[x.PosicaoMacroFuncao];
                        funcao = x.CodigoMacroFuncao.Value;
                    }

                    // Each apontamento becomes one field row of the current group, with
                    // DataHoraApontamento split into date and time of day. Hodometro is turned
                    // into decimal before it is multiplied by 1000, so 12.345 becomes exactly
                    // 12345, and a null reading becomes 0. Pai is true for rows with no parent
                    // tree node. OpcoesApontamentos uses the options of the parent position when
                    // they were loaded, and otherwise the field's own options.
                    func.ListaApontamentos.Add(new RDFuncaoApontamentoEdicao
                    {
                        Agrupamentos = x.Agrupamento,
                        Campo = x.MacroDescricaoCampo,
                        Codigo = x.CodigoMacroArvore,
                        Posicao = x.MacroPosicaoCampo,
                        Status = x.MacroStatusCampo,
                        DataApontamento = x.DataHoraApontamento.Date,
                        Hora = x.DataHoraApontamento.TimeOfDay,
                        Horimetro = x.Horimetro ?? 0,
                        Hodometro = x.Hodometro == null ? 0 : (double)((decimal)x.Hodometro.Value * 1000),
                        Consumo = x.ConsumoAbsoluto,
                        Latitude = x.Latitude,
                        Longitude = x.Longitude,
                        Pai = x.CodigoMacroArvorePai == null,
                        Valor = x.Valor,
                        ValorValido = x.CodigoValorValido != null,
                        KeyBalanca = x.KeyBalanca,
                        ValorValidoSelecionado = x.CodigoValorValido == null ? (RDApontamento)null :
                        new RDApontamento
                        {
                            Codigo = x.CodigoValorValido.Value,
                            Descricao = x.ValorValidoDescricao,
                            Posicao = x.ValorValidoPosicaoCampo,
                            Status = x.ValorValidoStatus,
                            Valor = x.Valor
                        },
                        ValoresValidos = posicaoApontamento[x.MacroPosicaoCampo],
                        OpcoesApontamentos = posicaoApontamento.ContainsKey(GetPosicaoAnterior(x.MacroPosicaoCampo)) ? posicaoApontamento[GetPosicaoAnterior(x.MacroPosicaoCampo)] : posicaoApontamento[x.MacroPosicaoCampo]
                    });
                });

                // The last group is never added inside the loop, so it is added here. It is
                // skipped when there were no apontamentos, because CodigoMacroFuncao is then still
                // 0.
                if (func.CodigoMacroFuncao > 0)
                    listaApontamentos.Add(func);

                // Homologado is an enum. Casting it to int and then to bool gives false for 0 and
                // true for any other value.
                return new RDEdicao
                {
                    DadosOperacao = dadosOperacao,
                    Funcoes = listaApontamentos,
                    Homologado = Convert.ToBoolean((int)setorManual.Homologado),
                    Reprovado = setorManual.Reprovado,
                    Observacao = setorManual.Observacao
                };
            }
            else
                return null;
        }

        /// <summary>
        /// Callers use the result both as a dictionary key and as a lookup key. Example: a
        /// two-character position such as "01" gives the empty string.
        /// </summary>
        private string GetPosicaoAnterior(string p)
        {
            // Drops the last two characters to get the parent position, so "010203" becomes
            // "0102". The string must have at least two characters, or Substring throws.
            return p.Substring(0, p.Length - 2);
        }

        /// <summary>
        /// Builds the editing model of an automatic report from the vehicle's grouped apontamentos.
        /// It looks up each function's macro code and takes the shift from the company periods.
        /// Returns null when no apontamentos data comes back for this code.
        /// </summary>
        private RDEdicao CarregarRDEdicaoAutomatica(int codigoEmpresa, int codigo)
        {
            // Positions here come from three sources: function positions held in NomeFuncao, tree
            // positions and valid-value positions.
            var listaPosicoes = new List<string>();

            //edição de RD automatica
            var rdAutomatica = CarregarApontamentosPorVeiculo(codigo, codigoEmpresa, TipoOrigem.Automatica);
            if (rdAutomatica != null)
            {
                var periodos = _servicoComum.CarregarPeriodos(codigoEmpresa);
                // The sector code is needed to find the period. Without it, periodo stays null, so
                // the shift is blank and its code is 0.
                var codigoSetor = CarregarCodigoSetor(rdAutomatica.CodigoSetorRealizado);
                PeriodosCache periodo = null;
                if (codigoSetor != null)
                    periodo = periodos.FirstOrDefault(x => x.CodigoOperacao == rdAutomatica.CodigoOperacao && x.CodigoSetor == codigoSetor.Value);
                // DescricaoVeiculo must contain a "-". The text before the first dash becomes the
                // description and the text between the first and second dash becomes the
                // identifier. Example: "Truck-T12" gives "Truck" and "T12".
                var dadosOperacao = new RDDadosOperacao()
                {
                    CodigoSetorRealizado = rdAutomatica.CodigoSetorRealizado,
                    Controle = rdAutomatica.Controle,
                    DataExecucaoSetorManual = rdAutomatica.DataExecucao,
                    Macro = new ItemCheckbox
                    {
                        Codigo = rdAutomatica.CodigoMacro,
                        Descricao = rdAutomatica.DescricaoMacro
                    },
                    OpcoesFuncoes = CarregarFuncoes(rdAutomatica.CodigoMacro),
                    Operacao = new ItemCheckbox
                    {
                        Codigo = rdAutomatica.CodigoOperacao,
                        Descricao = rdAutomatica.DescricaoOperacao
                    },
                    Veiculo = new RDVeiculos
                    {
                        Codigo = rdAutomatica.CodigoVeiculo,
                        Descricao = rdAutomatica.DescricaoVeiculo.Split('-')[0],
                        Identificador = rdAutomatica.DescricaoVeiculo.Split('-')[1]
                    },
                    Turno = periodo != null ? periodo.Descricao : "",
                    CodigoTurno = periodo != null ? periodo.Codigo : 0
                };

                // Each group adds its function position here, and the loop then adds its tree and
                // valid-value positions. This way every key read directly below has been loaded.
                listaPosicoes.AddRange(rdAutomatica.Apontamentos.Select(x => x.NomeFuncao).Distinct().ToList());

                foreach (var apto in rdAutomatica.Apontamentos)
                {
                    listaPosicoes.AddRange(apto.Apontamentos.Where(c => c.PosicaoMacroArvore != null).Select(c => c.PosicaoMacroArvore).Distinct().ToList());
                    listaPosicoes.AddRange(apto.Apontamentos.Where(x => x.PosicaoValorValido != null).Select(x => x.PosicaoValorValido).Distinct().ToList());
                }

                var posicaoApontamento = new Dictionary<string, IEnumerable<RDApontamento>>();
                // A position repeated across groups writes the same key again with the same query.
                listaPosicoes.ToList().ForEach(p =>
                {
                    posicaoApontamento[p] = CarregarAtividadesPorPosicao(rdAutomatica.CodigoMacro, p);
                });

                var rdFuncoes = new List<RDFuncaoEdicao>();
                // One RDFuncaoEdicao is built per group, in the order the groups came back.
                foreach (var apontamento in rdAutomatica.Apontamentos)
                {
                    // ListaFuncoes is keyed by the function position held in NomeFuncao, and it
                    // gives the display name.
                    var especificacao = EspecificacaoEditorRD.CarregarCodigoMacroFuncao(rdAutomatica.CodigoMacro, rdAutomatica.ListaFuncoes[apontamento.NomeFuncao], apontamento.NomeFuncao);
                    // The specification takes the macro, the function's display name and its
                    // position. The first match supplies the function's code, and no match gives
                    // 0.
                    var macros = _servicoBD.CarregarPorEspecificacoes(especificacao).FirstOrDefault();
                    // Each field row reads .Value on CodigoMacroArvore, StatusMacroArvore,
                    // DataHora and HodometroFormatado, so those values must be present. Pai is
                    // always true because automatic rows have no parent link. HorimetroData keeps
                    // the raw nullable reading, while Horimetro turns null into 0.
                    var funcao = new RDFuncaoEdicao
                    {
                        CodigoMacroFuncao = macros != null ? macros.Codigo : 0,
                        NomeFuncao = rdAutomatica.ListaFuncoes[apontamento.NomeFuncao],
                        Posicao = apontamento.NomeFuncao,
                        OpcoesApontamentos = posicaoApontamento[apontamento.NomeFuncao],
                        ListaApontamentos = apontamento.Apontamentos.Select(a => new RDFuncaoApontamentoEdicao
                        {
                            Agrupamentos = null,
                            Campo = a.DescricaoMacroArvore,
                            Codigo = a.CodigoMacroArvore.Value,
                            Posicao = a.PosicaoMacroArvore,
                            Status = a.StatusMacroArvore.Value,
                            DataApontamento = a.DataHora.Value.Date,
                            Hora = a.DataHora.Value.TimeOfDay,
                            HorimetroData = a.Horimetro,
                            Horimetro = a.Horimetro ?? 0,
                            Hodometro = (double)((decimal)a.HodometroFormatado.Value * 1000),
                            Consumo = a.Consumo,
                            Latitude = a.Latitude,
                            Longitude = a.Longitude,
                            Pai = true,
                            Valor = a.ValorFormatado,
                            ValorValido = a.CodigoMacroValido != null,
                            KeyBalanca = a.KeyBalanca,
                            ValorValidoSelecionado = a.CodigoMacroValido == null ? (RDApontamento)null :
                        new RDApontamento
                        {
                            Codigo = a.CodigoMacroValido.Value,
                            Descricao = a.DescricaoValorValido,
                            Posicao = a.PosicaoValorValido,
                            Status = a.StatusValorValido,
                            Valor = a.ValorValorValido
                        },
                            ValoresValidos = posicaoApontamento[a.PosicaoMacroArvore],
                            OpcoesApontamentos = posicaoApontamento.ContainsKey(GetPosicaoAnterior(a.PosicaoMacroArvore)) ? posicaoApontamento[GetPosicaoAnterior(a.PosicaoMacroArvore)] : posicaoApontamento[a.PosicaoMacroArvore]
                        }).ToList()
                    };
                    rdFuncoes.Add(funcao);
                }

                // Homologado is true only for status "H". The realised sector must exist, because
                // Reprovado is read from it.
                var setorRealizado = _servicoBD.CarregarPorCodigo<SetorRealizado>(rdAutomatica.CodigoSetorRealizado);

                return new RDEdicao
                {
                    DadosOperacao = dadosOperacao,
                    Funcoes = rdFuncoes,
                    Homologado = setorRealizado != null && setorRealizado.Status.Equals("H") ? true : false,
                    Reprovado = setorRealizado.Reprovado
                };
            }
            else
                return null;
        }

        /// <summary>
        /// Groups a vehicle's apontamentos into consecutive runs of the same IdFuncao, ordered by
        /// time and then by tree position. The object being built is cloned before it is reused.
        /// </summary>
        private List<FuncaoApontamento> CarregarApontamentosSetor(List<ApontamentosVeiculo> lista)
        {
            var listaApontamentos = new List<FuncaoApontamento>();
            // funcao starts empty. Rows with an empty IdFuncao that come before any named run go
            // into the first list, which is never stored because its NomeFuncao stays empty.
            string funcao = string.Empty;
            FuncaoApontamento func = new FuncaoApontamento
            {
                Apontamentos = new List<ApontamentosVeiculo>()
            };
            // Example: rows ordered as A, A, B, A give three groups, A, B and A.
            lista.OrderBy(c => c.DataHora).ThenBy(x => x.PosicaoMacroArvore).ToList().ForEach(x =>
            {
                if (funcao != x.IdFuncao)
                {
                    if (!string.IsNullOrEmpty(funcao))
                        listaApontamentos.Add((FuncaoApontamento)func.Clone());

                    func.Apontamentos = new List<ApontamentosVeiculo>();
                    func.NomeFuncao = x.IdFuncao;
                    funcao = x.IdFuncao;
                }
                func.Apontamentos.Add(x);
            });
            // The last run is added without a clone, because func is no longer reused after the
            // loop.
            if (!string.IsNullOrEmpty(func.NomeFuncao))
                listaApontamentos.Add(func);
            return listaApontamentos;
        }

        /// <summary>
        /// Fills in Motorista on each apontamento from the driver-status entries ("MOT") of the
        /// macro tree. With one such entry, its driver applies to every row. With several, the rows
        /// are walked in list order and the driver changes to an entry whose time has been reached
        /// and whose Codigo is higher than the last one used.
        /// </summary>
        private void CarregarMotoristaApontamento(List<ApontamentosVeiculo> lista, int codigoEmpresa)
        {
            var macros = _servicoBD.CarregarTodos<MacroArvore>().AsQueryable();
            // The macro is taken from the first item, so an empty list throws.
            int codigoMA = lista.Select(v => v.CodigoMacro).First();

            // Statuses flagged "MOT" give the operation-status codes that mark driver entries.
            // Tree nodes of this macro with one of those statuses are the driver nodes.
            var statusMacro = _servicoComum.CarregarFlagStatus().Where(f => f.IdentificadorStatus.Equals("MOT")).Select(s => s.CodigoOperacaoStatusSetor);
            var codsApontamentoMotora = macros.Where(m => m.CodigoMacro == codigoMA && statusMacro.Contains(m.Status.Value)).Select(m => m.Codigo).ToList();
            if (codsApontamentoMotora.Count > 0)
            {
                // Driver entries are the list's own rows that point at a driver node.
                // CodigoMacroArvore.Value is read, so every row needs that code.
                var apontamentosMotora = lista.Where(i => codsApontamentoMotora.Contains(i.CodigoMacroArvore.Value)).ToList();
                if (apontamentosMotora != null && apontamentosMotora.Count > 0)
                {
                    var motoristas = _servicoComum.CarregarMotoristas(codigoEmpresa);
                    if (apontamentosMotora.Count == 1)
                    {
                        // ValorString holds the registration. The first driver with that Matricula
                        // is shown as "Matricula - Nome", for example "123 - X".
                        var chave = apontamentosMotora.First().ValorString;
                        var motora = motoristas.Where(m => m.Matricula != null && m.Matricula.Equals(chave));
                        if (motora != null && motora.Any())
                            lista.AsParallel().ForAll(mm => mm.Motorista = motora.First().Matricula + " - " + motora.First().Nome);
                    }
                    else
                    {
                        // novoMotorista is null until a driver has been chosen. The first row
                        // always takes the first driver entry in list order, even when that
                        // entry's time comes later.
                        string novoMotorista = null;
                        int codAnterior = 0;
                        foreach (var apontamento in lista)
                        {
                            if (novoMotorista == null)
                            {
                                var chave = apontamentosMotora.First().ValorString;
                                var motora = motoristas.Where(m => m.Matricula != null && m.Matricula.Equals(chave));
                                codAnterior = apontamentosMotora.First().Codigo;
                                // A registration with no matching driver gives an empty string.
                                // Because that is not null, the first branch does not run again.
                                novoMotorista = motora != null && motora.Any() ? motora.First().Matricula + " - " + motora.First().Nome : "";
                            }
                            else
                            {
                                // Only entries with a higher Codigo than the one last used are
                                // taken, so each driver entry is applied once and the sequence
                                // always moves forward.
                                var apontamentoMotorista = apontamentosMotora.FirstOrDefault(f => f.DataHora <= apontamento.DataHora && f.Codigo > codAnterior);
                                if (apontamentoMotorista != null)
                                {
                                    codAnterior = apontamentoMotorista.Codigo;
                                    var chave = apontamentoMotorista.ValorString;
                                    var motora = motoristas.Where(m => m.Matricula != null && m.Matricula.Equals(chave));
                                    novoMotorista = motora != null && motora.Any() ? motora.First().Matricula + " - " + motora.First().Nome : "";
                                }
                            }
                            // Every row gets the current driver text, so rows keep the last driver
                            // until a later entry takes over.
                            apontamento.Motorista = novoMotorista;
                        }
                    }
                }
            }
        }

        public IEnumerable<RDHistorico> CarregarHistoricoRD(int codigoSetorManual)
        {
            var manual = _servicoBD.CarregarPorCodigo<SetorManual>(codigoSetorManual);
            // Returns history saved under this manual sector and also history saved under its
            // realised sector. This throws if the manual sector does not exist.
            var historicos = _servicoBD.CarregarTodos<SetorManualHistorico>().AsQueryable().Where(r => r.CodigoSetorManual == codigoSetorManual || r.CodigoSetorRealizado == manual.CodigoSetorRealizado).ToList();
            // History is ordered newest first. Data is formatted as dd/MM/yyyy - HH:mm. The
            // mapping is deferred and runs when the caller enumerates it.
            if (historicos != null && historicos.Count > 0)
                return historicos
                        .OrderByDescending(r => r.DataHora)
                        .Select(x => new RDHistorico
                        {
                            Data = string.Format("{0:dd/MM/yyyy} - {0:HH:mm}", x.DataHora),
                            NomeUsuario = x.NomeUsuario,
                            DescricaoStatusRD = CarregarDescricaoStatusRD(x)
                        });
            else
                return new List<RDHistorico>();
        }

        public IEnumerable<RDHistorico> CarregarHistoricoRDAutomatica(int codigoSetorRealizado)
        {
            // Only history linked to this realised sector is read. Entries that carry just a
            // manual sector code are not included here.
            var historicos = _servicoBD.CarregarTodos<SetorManualHistorico>().AsQueryable().Where(r => r.CodigoSetorRealizado == codigoSetorRealizado).ToList();
            if (historicos != null && historicos.Count > 0)
                return historicos
                        .OrderByDescending(r => r.DataHora)
                        .Select(x => new RDHistorico
                        {
                            Data = string.Format("{0:dd/MM/yyyy} - {0:HH:mm}", x.DataHora),
                            NomeUsuario = x.NomeUsuario,
                            DescricaoStatusRD = CarregarDescricaoStatusRD(x)
                        });
            else
                return new List<RDHistorico>();
        }

        private string CarregarDescricaoStatusRD(SetorManualHistorico historico)
        {
            // Homologation, rejection and finalisation show only their type. Every other type also
            // shows the homologation state at the moment it was recorded.
            return (historico.Tipo == TiposHistoricos.Homologacao || historico.Tipo == TiposHistoricos.Reprovacao || historico.Tipo == TiposHistoricos.Finalizacao) ? historico.Tipo.Descricao() : $"{historico.Tipo.Descricao()} - {(historico.Homologado == TiposLogicos.Sim ? "Homologado" : "Não Homologado")}";
        }

        /// <summary>
        /// Returns the sector code of a realised sector, or null when no realised sector has that
        /// code.
        /// </summary>
        public int? CarregarCodigoSetor(int codigoSetorRealizado)
        {
            var setorRealizado = _servicoBD.CarregarPorCodigo<SetorRealizado>(codigoSetorRealizado);
            if (setorRealizado != null)
                return setorRealizado.CodigoSetor;
            else
                return null;
        }

        public int? CarregarCodigoSetor(string setor, string regional)
        {
            // A sector is found by its foreign key, which is the regional code followed by the
            // sector code. Example: regional "R1" and setor "045" look for "R1045".
            var retorno = _servicoBD.CarregarTodos<Setor>().AsQueryable().FirstOrDefault(x => x.ChaveEstrangeira.Equals((regional + setor)));
            if (retorno != null)
                return retorno.Codigo;
            else
                return null;
        }


        /// <summary>
        /// Tells the caller which vehicle a report belongs to and which origin to open it with. For
        /// a manual code, the manual sector must exist, because its vehicle is read directly.
        /// </summary>
        public SetorRealizadoDetalhe CarregarDetalheSetorRealizado(int codigo, TipoOrigem origem)
        {
            if (origem == TipoOrigem.Manual)
            {
                var setorManual = _servicoBD.CarregarPorCodigo<SetorManual>(codigo);
                return new SetorRealizadoDetalhe { CodigoVeiculo = setorManual.CodigoVeiculo, Origem = origem };
            }
            else
            {
                // CodigoVeiculo.Value is read in both branches below, so the realised sector must
                // exist and must have a vehicle.
                var setorRealizado = _servicoBD.CarregarPorCodigo<SetorRealizado>(codigo);

                // A status other than "P" is looked up for an active manual sector, which marks an
                // automatic report that has been edited. A "P" report is always treated as purely
                // automatic.
                if (setorRealizado.Status != "P")
                {
                    var queryManual = $@"SELECT CODIGO FROM SETORES_MANUAIS SM
                             WHERE SM.CODIGO_SETOR_REALIZADO = {codigo} AND SM.APAGADO = 0";

                    // APAGADO = 0 keeps only manual sectors not marked as deleted. A null result
                    // is read as no manual edit, which makes the report purely automatic.
                    var manual = _repositoryDapper.GetOne<int?>(queryManual);

                    return new SetorRealizadoDetalhe()
                    {
                        CodigoVeiculo = setorRealizado.CodigoVeiculo.Value,
                        Origem = manual != null ? TipoOrigem.AutomaticaEditada : TipoOrigem.Automatica
                    };
                }

                else
                {
                    return new SetorRealizadoDetalhe()
                    {
                        CodigoVeiculo = setorRealizado.CodigoVeiculo.Value,
                        Origem = TipoOrigem.Automatica
                    };
                }
            }
        }

        /// <summary>
        /// An open realised sector may be closed only when its latest apontamento is more than one
        /// day old. The window runs up to the end of the vehicle's next sector, or up to now if
        /// there is none. A sector that is missing or already closed always returns true.
        /// </summary>
        public bool ValidarFinalizacaoSetor(int codigoSetorRealizado)
        {
            var setorRealizado = _servicoBD.CarregarPorCodigo<SetorRealizado>(codigoSetorRealizado);
            if (setorRealizado != null && setorRealizado.DataHoraFim == null)
            {
                // The next sector is the vehicle's first realised sector that starts later. Its
                // end closes the window, and when that next sector is still open the window also
                // runs up to now.
                var retorna = _servicoBD.CarregarTodos<SetorRealizado>().AsQueryable().Where(x => x.DataHoraInicio > setorRealizado.DataHoraInicio && x.CodigoVeiculo == setorRealizado.CodigoVeiculo.Value).OrderBy(x => x.DataHoraInicio).FirstOrDefault();
                DateTime data = (retorna != null && retorna.DataHoraFim != null) ? retorna.DataHoraFim.Value : DateTime.Now;

                // DataHoraInicio.Value is read, so the open sector must have a start time.
                // Example: if the latest apontamento in the window is 30 hours old the check
                // passes, and if it is 20 hours old it fails.
                var apontamentos = _servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRD.CarregarApontamentos(setorRealizado.CodigoVeiculo.Value, setorRealizado.DataHoraInicio.Value, data)).ToList();

                // A window without apontamentos returns false.
                return apontamentos != null && apontamentos.Any() && apontamentos.Max(a => a.DataHora) < DateTime.Now.AddDays(-1) ? true : false;
            }

            return true;
        }

        /// <summary>
        /// Builds the template view, in which each function holds its child fields as a nested
        /// list. Returns null when no template has this code. The operation and macro must exist,
        /// because their descriptions are read directly.
        /// </summary>
        public ModeloRDEdicao CarregarModeloRD(int codigo)
        {
            // The second argument asks for the template's Apontamentos to be loaded together with
            // it, so the code below can read them without another query.
            var modeloRD = _servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRD.CarregarModeloPorCodigo(codigo), x => x.Apontamentos).FirstOrDefault();

            if (modeloRD != null)
            {
                var operacao = _servicoBD.CarregarPorCodigo<Operacoes>(modeloRD.CodigoOperacao);
                var macro = _servicoBD.CarregarPorCodigo<Macros>(modeloRD.CodigoMacro);
                // The macro's tree is read once and passed to CarregarFuncoes and to the option
                // helpers, so the helpers search this list instead of loading the table.
                var macrosArvores = _servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRD.CarregarMacrosArvores(modeloRD.CodigoMacro)).ToList();
                var funcoes = CarregarFuncoes(modeloRD.CodigoMacro, macrosArvores).ToList();
                var dadosOperacao = new RDDadosOperacao()
                {
                    Macro = new ItemCheckbox
                    {
                        Codigo = modeloRD.CodigoMacro,
                        Descricao = macro.Descricao
                    },
                    Operacao = new ItemCheckbox
                    {
                        Codigo = operacao.Codigo,
                        Descricao = operacao.Descricao
                    },
                    OpcoesFuncoes = funcoes
                };

                // Template apontamentos without a parent are functions, and those with CodigoPai
                // are their fields. Only functions that have at least one child are returned.
                var aptos_sem_pai = modeloRD.Apontamentos.Where(x => !x.CodigoPai.HasValue).ToList();
                // Fields are grouped by their parent code, so each group holds the children of one
                // function.
                var aptos_com_pai = modeloRD.Apontamentos.Where(x => x.CodigoPai.HasValue).GroupBy(x => x.CodigoPai);

                var funcoesModelo = aptos_com_pai.Select(filhos =>
                {
                    // Each group's key must match the Codigo of a root apontamento, because the
                    // helper reads the row it receives.
                    var apto = aptos_sem_pai.FirstOrDefault(x => x.Codigo == filhos.Key);
                    var funcaoResult = PreencherDadosAptoEdicao(apto, null, modeloRD, macrosArvores);
                    // Children are ordered by Codigo and receive the function's position. This
                    // makes them non-parent rows with valid-value options.
                    funcaoResult.ListaAptosFilhos = filhos.OrderBy(x => x.Codigo).Select(x => PreencherDadosAptoEdicao(x, funcaoResult.Posicao, modeloRD, macrosArvores)).ToList();
                    return funcaoResult;
                });


                // Functions are ordered by their template Codigo. Select is deferred, so the
                // grouping and its lookups run when Funcoes is enumerated.
                return new ModeloRDEdicao()
                {
                    DadosOperacao = dadosOperacao,
                    Funcoes = funcoesModelo.OrderBy(x => x.Codigo),
                    Descricao = modeloRD.Descricao,
                    CodigoMacro = modeloRD.CodigoMacro,
                    CodigoModelo = modeloRD.Codigo,
                    CodigoOperacao = modeloRD.CodigoOperacao
                };
            }
            else
                return null;
        }

        /// <summary>
        /// Builds one template row. For a function posicaoAptoPai is null, and for a field it is
        /// the function's position. The tree node with the same position supplies the description
        /// and must exist.
        /// </summary>
        private ModeloRDAptoEdicao PreencherDadosAptoEdicao(ModeloRDApontamento modeloApto, string posicaoAptoPai, ModeloRD modeloRD, IEnumerable<MacroArvore> macrosArvores)
        {
            var maPai = macrosArvores.FirstOrDefault(z => z.Posicao == modeloApto.Posicao);
            // Only child apontamentos receive valid-value options, which are the positions one
            // level below their own.
            var opcoesValoresValidos = posicaoAptoPai != null ? CarregarOpcoesPorPosicao(modeloRD.CodigoMacro, modeloApto.Posicao, macrosArvores).ToList() : new List<RDApontamento>();

            // A function lists its own children as options, while a field lists its siblings,
            // which are the children of its function. Example: field "010203" under function
            // "0102" is offered the nodes at "0102" plus two characters.
            return new ModeloRDAptoEdicao
            {
                Codigo = modeloApto.Codigo,
                Descricao = maPai.Descricao,
                Posicao = modeloApto.Posicao,
                Pai = posicaoAptoPai == null,
                OpcoesApontamentos = CarregarOpcoesPorPosicao(modeloRD.CodigoMacro, posicaoAptoPai ?? modeloApto.Posicao, macrosArvores).ToList(),
                OpcoesApontamentosFilhos = opcoesValoresValidos,
                ValorValido = opcoesValoresValidos.Any(),
                PosicaoValorValidoSelecionado = modeloApto.PosicaoValorValido
            };
        }

        /// <summary>
        /// Uses the same child rule as CarregarAtividadesPorPosicao, but searches the given tree
        /// when one is passed and loads the table only when macroArvores is null.
        /// </summary>
        private IEnumerable<RDApontamento> CarregarOpcoesPorPosicao(int codigoMacro, string posicao, IEnumerable<MacroArvore> macroArvores = null)
        {
            var numeroPosicoes = posicao.Trim().Length + 2;
            var lista = macroArvores ?? _servicoBD
                            .CarregarTodos<MacroArvore>()
                            .AsQueryable();

            var procura = lista
                            .Where(r => r.CodigoMacro == codigoMacro && r.Posicao.Trim() != null && r.Posicao.Trim() != string.Empty && r.Posicao.Trim().Length == numeroPosicoes && r.Posicao.Trim().StartsWith(posicao));

            if (procura != null && procura.Any())
                return procura.Select(r => new RDApontamento
                {
                    Codigo = r.Codigo,
                    Descricao = r.Descricao,
                    Posicao = r.Posicao,
                    Status = r.Status,
                    Valor = r.Valor
                }).ToList();
            else
                return new List<RDApontamento>();
        }

        /// <summary>
        /// Builds a template as a flat RDEdicao, in the same shape as an edited report. Homologado
        /// is always false, and the template's functions and fields come from
        /// CarregarFuncoesModelo.
        /// </summary>
        public RDEdicao CarregarModelo(int codigo)
        {
            var modeloRD = _servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRD.CarregarModeloPorCodigo(codigo), x => x.Apontamentos).FirstOrDefault();

            if (modeloRD != null)
            {
                var operacao = _servicoBD.CarregarPorCodigo<Operacoes>(modeloRD.CodigoOperacao);
                var macro = _servicoBD.CarregarPorCodigo<Macros>(modeloRD.CodigoMacro);
                var macrosArvores = _servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRD.CarregarMacrosArvores(modeloRD.CodigoMacro)).ToList();
                var funcoes = CarregarFuncoes(modeloRD.CodigoMacro, macrosArvores);
                var opcoesFuncoes = funcoes != null ? funcoes.ToList() : null;
                var dadosOperacao = new RDDadosOperacao()
                {
                    Macro = new ItemCheckbox
                    {
                        Codigo = modeloRD.CodigoMacro,
                        Descricao = macro.Descricao
                    },
                    Operacao = new ItemCheckbox
                    {
                        Codigo = operacao.Codigo,
                        Descricao = operacao.Descricao
                    },
                    OpcoesFuncoes = opcoesFuncoes
                };

                // The function options loaded above are passed on, so that each root template
                // apontamento is matched to its function by position.
                var modeloRdFuncoes = CarregarFuncoesModelo(modeloRD.Apontamentos, opcoesFuncoes, macrosArvores, modeloRD.CodigoMacro);

                return new RDEdicao
                {
                    DadosOperacao = dadosOperacao,
                    Funcoes = modeloRdFuncoes,
                    Homologado = false
                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Turns the template's apontamentos into functions with flat field lists. The positions of
        /// every apontamento and every selected valid value are loaded first, so the helpers can
        /// look them up by key.
        /// </summary>
        private List<RDFuncaoEdicao> CarregarFuncoesModelo(IEnumerable<ModeloRDApontamento> apontamentosModelo, IEnumerable<RDApontamento> opcoesFuncoes, List<MacroArvore> macrosArvores, int codigoMacro)
        {
            // A position can appear twice in listaPosicoes. The dictionary write simply overwrites
            // that key.
            var listaPosicoes = apontamentosModelo.Select(x => x.Posicao).ToList();

            var listaPosicoesValor = apontamentosModelo.Where(x => !string.IsNullOrEmpty(x.PosicaoValorValido)).Select(x => x.PosicaoValorValido).ToList();
            listaPosicoes.AddRange(listaPosicoesValor);

            var posicaoApontamento = new Dictionary<string, IEnumerable<RDApontamento>>();
            listaPosicoes.ForEach(p => posicaoApontamento[p] = CarregarAtividadesPorPosicao(codigoMacro, p));

            var rdFuncoes = new List<RDFuncaoEdicao>();

            // Each root apontamento of the template must match a function option by position. If
            // it does not, opcaoFuncao is null and the next line throws.
            var funcoesMA = apontamentosModelo?.Where(x => !x.CodigoPai.HasValue)?.OrderBy(x => x.Codigo)?.ToList();
            funcoesMA?.ForEach(modeloFuncao =>
            {
                var opcaoFuncao = opcoesFuncoes.FirstOrDefault(fn => fn.Posicao == modeloFuncao.Posicao);

                var opcoesApontamentos = posicaoApontamento[opcaoFuncao.Posicao];

                // Only children whose position is among the function's own sub-positions are kept.
                var modApontamentos = apontamentosModelo.Where(x => x.CodigoPai == modeloFuncao.Codigo && opcoesApontamentos.Select(y => y.Posicao).Contains(x.Posicao)).ToList();

                // The whole template list is passed along, so the inner fields under a selected
                // valid value can be found anywhere in it.
                var rdApontamentos = CarregarApontamentosModelo(modApontamentos, macrosArvores, posicaoApontamento, apontamentosModelo);

                var rdFuncao = new RDFuncaoEdicao
                {
                    CodigoMacroFuncao = opcaoFuncao.Codigo,
                    NomeFuncao = opcaoFuncao.Descricao,
                    Posicao = opcaoFuncao.Posicao,
                    ListaApontamentos = rdApontamentos,
                    OpcoesApontamentos = opcoesApontamentos
                };

                rdFuncoes.Add(rdFuncao);
            });

            return rdFuncoes;
        }

        /// <summary>
        /// Adds one parent row per template field, ordered by Codigo, followed by any inner rows
        /// under that field's selected valid value. This keeps inner rows right after their field.
        /// </summary>
        private List<RDFuncaoApontamentoEdicao> CarregarApontamentosModelo(List<ModeloRDApontamento> apontamentosModelo, List<MacroArvore> macrosArvores, Dictionary<string, IEnumerable<RDApontamento>> posicaoApontamento, IEnumerable<ModeloRDApontamento> todosAptos)
        {
            var apontamentos = new List<RDFuncaoApontamentoEdicao>();

            apontamentosModelo?.OrderBy(x => x.Codigo)?.ToList().ForEach(apontamento =>
            {
                // The field's tree node must exist, and both its position and its parent position
                // must be keys in posicaoApontamento.
                var macroAptoPai = macrosArvores.FirstOrDefault(x => x.Posicao == apontamento.Posicao);

                //Valores da Posição
                var opApontamentos = posicaoApontamento[macroAptoPai.Posicao];
                // The parent position must also be a key in posicaoApontamento. That holds when
                // the function's position was loaded, which is one level above the field.
                var posicaoApontamentoAnterior = posicaoApontamento[GetPosicaoAnterior(macroAptoPai.Posicao)];

                // The selected valid value is searched for among the field's own child options. A
                // position not found among them gives null, and then no inner rows are added.
                var posicaoValorValido = string.IsNullOrEmpty(apontamento.PosicaoValorValido) ? null :
                                                opApontamentos.FirstOrDefault(x => x.Posicao == apontamento.PosicaoValorValido);


                var aptoPai = new RDFuncaoApontamentoEdicao
                {
                    Codigo = macroAptoPai.Codigo,
                    Campo = macroAptoPai.Descricao,
                    ValorValido = opApontamentos.Any(),
                    ValoresValidos = opApontamentos,
                    ValorValidoSelecionado = posicaoValorValido,
                    OpcoesApontamentos = posicaoApontamentoAnterior,
                    Posicao = macroAptoPai.Posicao,
                    Pai = true
                };

                apontamentos.Add(aptoPai);

                // Inner fields are expanded only when a valid value is selected and its
                // sub-options have been loaded.
                if (posicaoValorValido != null && posicaoApontamento.ContainsKey(apontamento.PosicaoValorValido))
                    CarregarDadosInternos(apontamento, posicaoApontamento, todosAptos, apontamentos);
            });

            return apontamentos;
        }

        /// <summary>
        /// Walks the children of the selected valid value. Each child that also appears as a
        /// template apontamento is added as a non-parent row with its own options and selection.
        /// </summary>
        private void CarregarDadosInternos(ModeloRDApontamento apontamento, Dictionary<string, IEnumerable<RDApontamento>> posicaoApontamento, IEnumerable<ModeloRDApontamento> todosAptos, List<RDFuncaoApontamentoEdicao> apontamentos)
        {
            //Preenche os macroarvore que tem valor valido
            foreach (var item in posicaoApontamento[apontamento.PosicaoValorValido])
            {
                // Matching is by position across all template apontamentos, and the first match
                // wins. Posicao must not be null, because Equals is called on it.
                var interno = todosAptos.FirstOrDefault(x => x.Posicao.Equals(item.Posicao));
                if (interno != null)
                {
                    //Valores da Posição
                    var opApontamentos = posicaoApontamento[interno.Posicao];
                    var posValorValido = string.IsNullOrEmpty(interno.PosicaoValorValido) ? null :
                                                    opApontamentos.FirstOrDefault(x => x.Posicao == interno.PosicaoValorValido);

                    // The inner row's options are its siblings, read from its parent position.
                    // That parent is the selected valid value's position, which was loaded as a
                    // key, and interno.Posicao was loaded because every template position was.
                    var opcoesApontamentos = posicaoApontamento[GetPosicaoAnterior(interno.Posicao)];

                    var aptoPai = new RDFuncaoApontamentoEdicao
                    {
                        Codigo = item.Codigo,
                        Campo = item.Descricao,
                        ValorValido = opApontamentos.Any(),
                        ValoresValidos = opApontamentos,
                        ValorValidoSelecionado = posValorValido,
                        OpcoesApontamentos = opcoesApontamentos,
                        Posicao = interno.Posicao,
                        Pai = false
                    };

                    apontamentos.Add(aptoPai);
                }
            }
        }

        public string CarregarHodometroHorimetro(int codigoVeiculo, DateTime data)
        {
            // Hodometro is rebuilt as HODOMETRO*1000 plus the leftover HODOMETRO_SOBRA, and
            // HORIMETRO is multiplied by 60. Only the newest reading from the five hours before
            // the given date is returned, serialised as indented camelCase JSON.
            var queryMotorista = $@"SELECT FIRST 1 CODIGO, CODIGOVEICULO, CONSUMO_ABSOLUTO CONSUMO, DATAHORA, ((HODOMETRO * 1000) + HODOMETRO_SOBRA) AS HODOMETRO, (HORIMETRO * 60) HORIMETRO, LATITUDE, LONGITUDE
                        FROM RASTREAMENTO_HISTORICO RH 
                        WHERE CODIGOVEICULO = {codigoVeiculo} 
                            AND DATAHORA BETWEEN '{data.AddHours(-5):yyyy-MM-dd HH:mm:ss}' AND '{data:yyyy-MM-dd HH:mm:ss}'
                        ORDER BY DATAHORA DESC";
            // Example: HODOMETRO 12 and HODOMETRO_SOBRA 345 give 12345, and HORIMETRO 2 gives 120.
            // Camel casing turns a property such as CodigoVeiculo into codigoVeiculo in the JSON.
            var historicos = _repositoryDapper.GetOne<HistoricoOV>(queryMotorista);
            return Newtonsoft.Json.JsonConvert.SerializeObject(historicos, new Newtonsoft.Json.JsonSerializerSettings
            {
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
                Formatting = Newtonsoft.Json.Formatting.Indented
            });
        }
    }
}
