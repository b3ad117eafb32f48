/*
 * Reads a company's shared lookup data. Most queries build a specification from ComumEspecificacao
 * and run it on the injected domain query service. One raw SQL query goes through the Dapper
 * repository, and geocode calls are passed to a ClienteGeocode the service creates itself. Driver
 * and justification data share a two-step path: CarregarConfiguracaoTabelaVertical finds the app
 * configuration for a company and vertical table, then a loader reads the table's key rows and
 * value rows and rebuilds one object per group code. Every driver search starts from
 * CarregarMotoristaTabelaVertical, so each search reloads the whole driver table. Disposing the
 * service disposes the injected query service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using InfraEstrutura.Dapper;
using InfraEstrutura.Enumeradores;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Util;
using Aplicacao.Geral.Componente.Utils;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.Especificacao;
using Dominio.Comum.ObjetoValor;
using Dominio.Comum.Enumeradores;

namespace Dominio.Comum.Servicos.Dados
{
    public class ComumConsultaServicoDadosBD : IComumConsultaServicoDados, IDisposable
    {
        #region Campos

        /// <summary>
        /// Used by almost every query method; Dispose(true) disposes it, so calls made after
        /// Dispose reach a disposed service.
        /// </summary>
        readonly IConsultaEntidadesDominioServico<ContextoComum> _servicoBD;
        readonly IRepositoryDapper _repositoryDapper;
        /// <summary>
        /// Created per instance rather than injected, and Dispose does not touch it.
        /// </summary>
        readonly ClienteGeocode _clienteGeocode = new ClienteGeocode();

        #endregion

        #region Construtor
        public ComumConsultaServicoDadosBD(IConsultaEntidadesDominioServico<ContextoComum> servicoBD, IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servicoBD;
            _repositoryDapper = repositoryDapper;
        }
        #endregion

        #region CarregarEmpresas

        /// <summary>
        /// Runs two queries: first the permission rows for the user type, then the profiles whose
        /// codes appear in those rows. With no permissions it returns an empty list and skips the
        /// second query, so the profile specification never gets an empty code list.
        /// </summary>
        public IEnumerable<Perfil> CarregaPermissoesPorTipoUsuario(int codigoTipoUsuario)
        {
            var especificacaoPermissoes = ComumEspecificacao.CarregarPermissoesPorTipoUsuario(codigoTipoUsuario);
            var permissoes = _servicoBD.CarregarPorEspecificacoes(especificacaoPermissoes);

            if (permissoes.Any())
            {
                var especificacaoPerfis = ComumEspecificacao.CarregarPerfisPorCodigos(permissoes.Select(p => p.CodigoPerfil).ToList());
                var perfis = _servicoBD.CarregarPorEspecificacoes(especificacaoPerfis);
                return perfis.ToList();
            }

            return new List<Perfil>();
        }

        /// <summary>
        /// The company code is passed straight to CarregarPorCodigo as the logo's key.
        /// </summary>
        public LogotipoEmpresa CarregarLogotipoPorEmpresa(int codigoEmpresa)
        {
            return _servicoBD.CarregarPorCodigo<LogotipoEmpresa>(codigoEmpresa);
        }

        /// <summary>
        /// SuppressFinalize stops the finalizer from running again after an explicit Dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The query service is disposed only when disposing is true. On the finalizer path (false)
        /// the managed object is left alone, because it may already have been finalized.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_servicoBD != null)
                    _servicoBD.Dispose();
            }
        }

        ~ComumConsultaServicoDadosBD()
        {
            Dispose(false);
        }
        #endregion

        public IEnumerable<Empresa> CarregarEmpresas()
        {
            return
                _servicoBD.CarregarPorEspecificacoes(
                    ComumEspecificacao.CarregarEmpresas()
                );
        }

        public List<VeiculoCache> CarregarVeiculos(int codigoEmpresa)
        {
            // Keeps only vehicles whose Apagado flag is exactly "F", then copies five fields into
            // VeiculoCache.
            return (_servicoBD.CarregarPorEspecificacoes(ComumEspecificacao.CarregarVeiculosCodigoEmpresa(codigoEmpresa)).AsQueryable().Where(v => v.Apagado.Equals("F")).Select(v => new VeiculoCache
            {
                Codigo = v.Codigo,
                Descricao = v.Descricao,
                Identificador = v.Identificador,
                Placa = v.Placa,
                CodigoTipo = v.CodigoTipo
            })).ToList();
        }

        #region CarregarMotoristaPorMatricula

        public List<MotoristaCache> CarregarMotoristas(int codigoEmpresa)
        {
            var retorno = new List<MotoristaCache>();
            // Whitespace counts as empty. ChaveDisplay prefers badge, then RFID, then
            // registration. Matricula prefers registration, then RFID, then badge. Example: Cracha
            // " ", Rfid "A1", Matricula "77" gives ChaveDisplay "A1" and Matricula "77".
            CarregarMotoristaTabelaVertical(codigoEmpresa)?.ToList().ForEach(m => retorno.Add(new MotoristaCache
            {
                ChaveDisplay = (string.IsNullOrWhiteSpace(m.Cracha) ? (string.IsNullOrWhiteSpace(m.Rfid) ? m.Matricula : m.Rfid) : m.Cracha),
                Matricula = string.IsNullOrWhiteSpace(m.Matricula) ? (string.IsNullOrWhiteSpace(m.Rfid) ? m.Cracha : m.Rfid) : m.Matricula,
                Nome = m.Nome,
                CodigoOperacao = m.CodigoOperacao,
                CodigoEmpresa = codigoEmpresa
            }));

            return retorno;
        }

        public IEnumerable<MotoristaTabVert> CarregarMotoristaTabelaVertical(int codigoEmpresa)
        {
            // Returns an empty list when the company has no CADASTROS_TABVERMOTORISTA
            // configuration or that configuration has no Motorista table.
            var confTabela = CarregarConfiguracaoTabelaVertical(codigoEmpresa, TabelasVerticaisConfiguracao.Motorista, MnmonicoAplicacao.CADASTROS_TABVERMOTORISTA);

            return confTabela == null ? new List<MotoristaTabVert>() : CarregarEntidadeTabelaVerticalMotorista(confTabela);
        }
        #endregion      

        private ConfiguracaoConsultaTabelaVertical CarregarConfiguracaoTabelaVertical(int codigoEmpresa, TabelasVerticaisConfiguracao nomeTabela, MnmonicoAplicacao app)
        {
            // Loads every ConfiguracaoApp together with its tables and fields. It then takes the
            // first one whose application name equals the mnemonic's description and whose company
            // matches.
            var config = _servicoBD.CarregarTodos<ConfiguracaoApp>(x => x.ConfiguracaoAppTabela.Select(y => y.ConfiguracaoAppTabelaCampo)).FirstOrDefault(x => x.NomeAplicativo == app.Descricao() && x.CodigoEmpresa == codigoEmpresa);

            if (config != null)
            {
                // When nomeTabela is the enum's default value, the predicate rejects every table,
                // so the method returns null. Otherwise the table's Identificador must equal the
                // enum's description.
                var confTabela = config.ConfiguracaoAppTabela?.FirstOrDefault(x => !nomeTabela.Equals(default(TabelasVerticaisConfiguracao)) && x.Identificador.Equals(nomeTabela.Descricao()));

                if (confTabela != null)
                {
                    var configuracao = new ConfiguracaoConsultaTabelaVertical() { CodigoTabela = confTabela.CodigoTabelaVertical };
                    // First throws if no field is marked as Chave. Only that key field goes into
                    // CodigosChave, while CodigosRetorno maps every field of the table, the key
                    // included. ToDictionary throws if two fields share a field code.
                    var chave = confTabela.ConfiguracaoAppTabelaCampo.First(x => x.TipoCampoChaveRetorno == (int)TipoCampoChaveRetorno.Chave);
                    configuracao.CodigosChave[chave.CodigoCampoTabelaVertical] = chave.TipoCampoTabelaVertical;
                    configuracao.CodigosRetorno = confTabela.ConfiguracaoAppTabelaCampo.ToDictionary(x => x.CodigoCampoTabelaVertical, x => x.TipoCampoTabelaVertical);
                    configuracao.ConfTabela = confTabela;

                    return configuracao;
                }
            }

            return null;
        }

        private IEnumerable<MotoristaTabVert> CarregarEntidadeTabelaVerticalMotorista(ConfiguracaoConsultaTabelaVertical configuracao)
        {
            // The first query yields one key-field row per group; the second yields the rows for
            // all configured fields. Groups are then matched by CodigoGrupo. A group with no value
            // rows still becomes a driver with every property unset.
            var especificacaoPorGrupo = _servicoBD.CarregarPorEspecificacoes(ComumEspecificacao.CarregarCodigosPorEmpresaTabelaCampoChave(configuracao.CodigoTabela, configuracao.CodigosChave.First().Key)).ToList();
            var especificacaoPorDescricao = _servicoBD.CarregarPorEspecificacoes(ComumEspecificacao.CarregarDescricaoPorEmpresaTabelaCampoChave(configuracao.CodigoTabela, configuracao.CodigosRetorno.Select(c => c.Key).ToArray())).ToList();

            var retorno = new List<MotoristaTabVert>();

            foreach (var item in especificacaoPorGrupo)
            {
                var motorista = new MotoristaTabVert();

                // Rescans the full value list for each group, so the work grows with groups times
                // values.
                var valores = especificacaoPorDescricao.Where(x => x.CodigoGrupo == item.CodigoGrupo);

                foreach (var valor in valores)
                {
                    // The value rows were requested by the codes in CodigosRetorno, which come
                    // from these same fields, so a match is expected. The identifier is read
                    // without a null check.
                    var analisar = configuracao.ConfTabela.ConfiguracaoAppTabelaCampo.FirstOrDefault(x => x.CodigoCampoTabelaVertical == valor.CodigoCampo);
                    // Maps the field identifier to a property. Operacao uses ValorInteiro and all
                    // the others use ValorString. Unknown identifiers are ignored, and a later row
                    // for the same field overwrites an earlier one.
                    if (analisar.Identificador.Equals(TabVerMotoristaCampos.Apagado.Descricao()))
                    {
                        motorista.Apagado = valor.ValorString;
                    }
                    else if (analisar.Identificador.Equals(TabVerMotoristaCampos.Status.Descricao()))
                    {
                        motorista.Status = valor.ValorString;
                    }
                    else if (analisar.Identificador.Equals(TabVerMotoristaCampos.Nome.Descricao()))
                    {
                        motorista.Nome = valor.ValorString;
                    }
                    else if (analisar.Identificador.Equals(TabVerMotoristaCampos.Minerado.Descricao()))
                    {
                        motorista.Minerado = valor.ValorString;
                    }
                    else if (analisar.Identificador.Equals(TabVerMotoristaCampos.Matricula.Descricao()))
                    {
                        motorista.Matricula = valor.ValorString;
                    }
                    else if (analisar.Identificador.Equals(TabVerMotoristaCampos.Rfid.Descricao()))
                    {
                        motorista.Rfid = valor.ValorString;
                    }
                    else if (analisar.Identificador.Equals(TabVerMotoristaCampos.Cracha.Descricao()))
                    {
                        motorista.Cracha = valor.ValorString;
                    }
                    else if (analisar.Identificador.Equals(TabVerMotoristaCampos.Operacao.Descricao()))
                    {
                        motorista.CodigoOperacao = valor.ValorInteiro;
                    }
                }

                retorno.Add(motorista);
            }
            return retorno;
        }

        /// <summary>
        /// Groups the user's vehicle rows by operation code. Each key lists vehicles with code,
        /// identifier and the plate taken from the included Veiculo. A vehicle in two operations
        /// appears in both lists, and Add cannot collide because GroupBy keys are distinct.
        /// </summary>
        public Dictionary<int, List<Veiculo>> CarregarVeiculosPorOperacao(int codigoUsuario)
        {
            var especificacao = ComumEspecificacao.CarregarVeiculosPorUsuario(codigoUsuario);
            var resultado = _servicoBD.CarregarPorEspecificacoes(especificacao, v => v.Veiculo).GroupBy(v => v.CodigoOperacao);
            var retorno = new Dictionary<int, List<Veiculo>>();

            foreach (var grupo in resultado)
            {
                var listaRetorno = new List<Veiculo>();

                foreach (var veiculo in grupo)
                {
                    listaRetorno.Add(new Veiculo()
                    {
                        Codigo = veiculo.CodigoVeiculo,
                        Identificador = veiculo.IdentificadorVeiculo,
                        Placa = veiculo.Veiculo.Placa
                    });
                }

                retorno.Add(grupo.Key, listaRetorno);
            }
            return retorno;
        }

        public List<JustificativaCache> CarregarJustificativas(int codigoEmpresa, TabelasVerticaisConfiguracao tabela)
        {
            // The tabela argument picks the configured table under GPS_JUSTIFICATIVA and also
            // decides which field-name set the loader compares against.
            var confTabela = CarregarConfiguracaoTabelaVertical(codigoEmpresa, tabela, MnmonicoAplicacao.GPS_JUSTIFICATIVA);

            return confTabela == null ? new List<JustificativaCache>() : CarregarEntidadeTabelaVerticalJustificativa(confTabela, tabela);
        }


        private List<JustificativaCache> CarregarEntidadeTabelaVerticalJustificativa(ConfiguracaoConsultaTabelaVertical configuracao, TabelasVerticaisConfiguracao tabela)
        {
            var especificacaoPorGrupo = _servicoBD.CarregarPorEspecificacoes(ComumEspecificacao.CarregarCodigosPorEmpresaTabelaCampoChave(configuracao.CodigoTabela, configuracao.CodigosChave.First().Key)).ToList();
            var especificacaoPorDescricao = _servicoBD.CarregarPorEspecificacoes(ComumEspecificacao.CarregarDescricaoPorEmpresaTabelaCampoChave(configuracao.CodigoTabela, configuracao.CodigosRetorno.Select(c => c.Key).ToArray())).ToList();

            var retorno = new List<JustificativaCache>();

            foreach (var item in especificacaoPorGrupo)
            {
                var justificativa = new JustificativaCache();

                // The key field's text is parsed as the justification code; text that does not
                // parse leaves the code at 0. Example: "12" gives 12, "A" gives 0.
                int.TryParse(item.ValorString, out int valor);
                justificativa.Codigo = valor;
                justificativa.CodigoGrupo = item.CodigoGrupo;

                var itensGrupo = especificacaoPorDescricao.Where(x => x.CodigoGrupo == item.CodigoGrupo);

                foreach (var valorDescricao in itensGrupo)
                {
                    var analisar = configuracao.ConfTabela.ConfiguracaoAppTabelaCampo.FirstOrDefault(x => x.CodigoCampoTabelaVertical == valorDescricao.CodigoCampo);

                    // Only the invalidation table uses the TabVertJustificativaInvalidaCampos
                    // names; every other table uses TabVertJustificativaCampos.
                    var invalida = tabela == TabelasVerticaisConfiguracao.JustificativasInvalidacao;

                    if (analisar.Identificador.Equals(invalida ? TabVertJustificativaInvalidaCampos.Descricao.Descricao() : TabVertJustificativaCampos.Descricao.Descricao()))
                    {
                        justificativa.Descricao = valorDescricao.ValorString;
                    }
                    else if (analisar.Identificador.Equals(invalida ? TabVertJustificativaInvalidaCampos.VisivelPrefeitura.Descricao() : TabVertJustificativaCampos.VisivelPrefeitura.Descricao()))
                    {
                        justificativa.VisivelPrefeitura = valorDescricao.ValorString;
                    }
                }
                retorno.Add(justificativa);
            }
            return retorno;
        }

        public int GetNivelAcesso(int codigoUsuario)
        {
            // Loads all users with their type and picks one by code. The code must exist, since
            // the user is dereferenced without a check.
            var user = _servicoBD.CarregarTodos<Usuario>(x => x.TipoUsuario).FirstOrDefault(x => x.Codigo == codigoUsuario);
            return user.TipoUsuario.NivelAcesso;
        }

        public EmpresaMapa CarregarEmpresaMapa(int codigoEmpresa)
        {
            // Returns the first map configuration for the company, or null when it has none.
            return _servicoBD.CarregarTodos<EmpresaMapa>().AsQueryable().FirstOrDefault(x => x.CodigoEmpresa == codigoEmpresa);
        }

        #region Carregar Motoristas (Monitoramento)

        public IEnumerable<EstatisticosAvlsSessoes> CarregarMotoristasTempoReal()
        {
            // Today's statistics rows, from the start of the current date up to now by the
            // database clock, joined to vehicles to get the company, newest first.
            string sql = @"SELECT 
                    EA.CODIGO AS CODIGO, EA.CODIGOVEICULO AS CODIGOVEICULO, EA.MOTORISTA AS MOTORISTA, EA.DATAHORA AS DATAHORAINSERCAO, V.CODIGOEMPRESA AS CODIGOEMPRESA
                    FROM ESTATISTICOS_AVLS EA 
                    INNER JOIN VEICULOS V ON EA.CODIGOVEICULO = V.CODIGO
                    WHERE EA.DATAHORA BETWEEN CURRENT_DATE AND CURRENT_TIMESTAMP ORDER BY DATAHORA DESC";

            // With no arguments Format returns the text unchanged, since it contains no braces.
            sql = string.Format(sql);
            var estatisticos = _repositoryDapper.GetList<EstatisticosAvlsSessoes>(sql, null, true);

            return estatisticos.ToList();
        }



        #endregion

        #region Cache

        /// <summary>
        /// This service keeps no cache itself: the process-wide cache (CacheGenerico, over
        /// MemoryCache.Default, the store the host registers as ICache) is filled from this
        /// service's lists the way ComumConsultaServicoDadosCache fills it. The wrapper is not
        /// disposed, since that would dispose this service.
        /// </summary>
        public void AtualizarCache()
        {
            new ComumConsultaServicoDadosCache(this, new InfraEstrutura.CacheGenerico()).AtualizarCache();
        }

        /// <summary>
        /// Non-deleted sectors that belong to a non-deleted operation of the company.
        /// </summary>
        public List<SetorCache> CarregarSetores(int codigoEmpresa)
        {
            // Active operations of the company. Here they only feed the Join that yields sector
            // codes. A sector linked to several operations repeats in codigosSetores, but Contains
            // still returns it once.
            var operacoes = _servicoBD.CarregarTodos<Operacoes>().AsQueryable().Where(o => o.CodigoEmpresa == codigoEmpresa && o.Apagado == "F");
            var codigosSetores = _servicoBD.CarregarTodos<OperacaoSetor>().AsQueryable()
                .Join(operacoes, os => os.CodigoOperacao, o => o.Codigo, (os, o) => os.CodigoSetor);

            return _servicoBD.CarregarTodos<Setor>().AsQueryable()
                .Where(s => s.Apagado == "F" && codigosSetores.Contains(s.Codigo))
                .Select(s => new SetorCache
                {
                    Codigo = s.Codigo,
                    Descricao = s.Descricao,
                    Apelido = s.Apelido
                }).ToList();
        }

        /// <summary>
        /// Status codes (OPERACOES_STATUS_SETORES) with the identifier of their flag type, e.g.
        /// "MOT", through FLAGS_STATUS, FLAGS_TECNOLOGIA and FLAGS_TIPOS.
        /// </summary>
        public List<FlagStatusCache> CarregarFlagStatus()
        {
            // Links status to technology by CodigoFlag and technology to type through the nullable
            // Tipo. Technologies with a null Tipo find no type and drop out of the result.
            var flagsStatus = _servicoBD.CarregarTodos<FlagStatus>().AsQueryable().Where(f => f.Apagado == "F");
            var tecnologias = _servicoBD.CarregarTodos<FlagTecnologia>().AsQueryable();
            var tipos = _servicoBD.CarregarTodos<FlagTipo>().AsQueryable();

            return flagsStatus
                .Join(tecnologias, fs => fs.CodigoFlag, ft => ft.Codigo, (fs, ft) => new { fs.CodigoStatus, ft.Tipo })
                .Join(tipos, f => f.Tipo, tp => (int?)tp.Codigo, (f, tp) => new FlagStatusCache
                {
                    CodigoOperacaoStatusSetor = f.CodigoStatus,
                    IdentificadorStatus = tp.Identificador
                }).ToList();
        }

        /// <summary>
        /// One row per period, operation and sector: a period reaches a sector through its visit
        /// agenda (PERIODOS_VISITA_AGENDA) and the operation-sector rows whose agenda is that visit
        /// period.
        /// </summary>
        public List<PeriodosCache> CarregarPeriodos(int codigoEmpresa)
        {
            // Deleted periods and agendas are filtered out; operation-sector rows are not filtered
            // by any flag.
            var periodos = _servicoBD.CarregarTodos<Periodos>().AsQueryable().Where(p => p.CodigoEmpresa == codigoEmpresa && p.Apagado == "F");
            var agendas = _servicoBD.CarregarTodos<PeriodoVisitaAgenda>().AsQueryable().Where(a => a.Apagado == "F");
            var operacoesSetores = _servicoBD.CarregarTodos<OperacaoSetor>().AsQueryable();

            return periodos
                .Join(agendas, p => p.Codigo, a => a.CodigoPeriodo, (p, a) => new { p.Codigo, p.Descricao, a.CodigoPeriodoVisita })
                .Join(operacoesSetores, pa => pa.CodigoPeriodoVisita, os => os.CodigoAgenda, (pa, os) => new PeriodosCache
                {
                    Codigo = pa.Codigo,
                    Descricao = pa.Descricao,
                    CodigoOperacao = os.CodigoOperacao,
                    CodigoSetor = os.CodigoSetor
                }).Distinct().ToList();
        }

        #endregion

        #region Pesquisa de Motoristas (Tabela Vertical)

        public MotoristaTabVert CarregarMotoristaPorMatricula(int codigoEmpresa, string matricula)
        {
            // Exact, case-sensitive match on registration; returns null when no driver matches.
            return CarregarMotoristaTabelaVertical(codigoEmpresa).FirstOrDefault(m => m.Matricula == matricula);
        }

        /// <summary>
        /// Same rules as the cache service: with codigoOperacao, drivers of that operation and
        /// drivers with no operation are searched; the stored badge without leading zeros is
        /// compared with the input read as hex, then RFID or registration match exactly.
        /// </summary>
        public MotoristaTabVert CarregarMotoristaPorCracha(int codigoEmpresa, string cracha, int? codigoOperacao = null)
        {
            // With no codigoOperacao every driver stays. Example with codigoOperacao 5: drivers
            // with operation 5 or no operation stay, and a driver with 7 is dropped.
            var motoristas = CarregarMotoristaTabelaVertical(codigoEmpresa)
                .Where(m => !codigoOperacao.HasValue || !m.CodigoOperacao.HasValue || m.CodigoOperacao == codigoOperacao).ToList();

            // The badge search covers all the filtered drivers before any RFID or registration
            // test, so a badge hit wins even over an earlier driver with the same RFID.
            return motoristas.FirstOrDefault(m => !string.IsNullOrWhiteSpace(m.Cracha) && m.Cracha.TrimStart('0') == InfraEstrutura.MetodosExtensao.FromHexToDec(cracha))
                ?? motoristas.FirstOrDefault(m => (!string.IsNullOrWhiteSpace(m.Rfid) && m.Rfid.Equals(cracha))
                                                || (!string.IsNullOrWhiteSpace(m.Matricula) && m.Matricula.Equals(cracha)));
        }

        /// <summary>
        /// Badge first (a numeric value compared in uppercase hex, "255" as "FF"), then RFID, then
        /// registration number; the first hit wins.
        /// </summary>
        public MotoristaTabVert CarregarMotoristaPorRegra(int codigoEmpresa, string valor)
        {
            var motoristas = CarregarMotoristaTabelaVertical(codigoEmpresa).ToList();
            MotoristaTabVert motorista = null;

            // A value that is not an integer skips the badge step. ToString("X") writes no leading
            // zeros, so "255" gives "FF" and a stored "0FF" does not match. A negative input such
            // as "-1" gives "FFFFFFFF".
            if (int.TryParse(valor, out int valorDecimal))
                motorista = motoristas.FirstOrDefault(m => m.Cracha != null && m.Cracha == valorDecimal.ToString("X"));

            // RFID is compared exactly, then registration; null when neither matches.
            return motorista
                ?? motoristas.FirstOrDefault(m => m.Rfid != null && m.Rfid == valor)
                ?? motoristas.FirstOrDefault(m => m.Matricula == valor);
        }

        #endregion

        #region Geocode

        /// <summary>
        /// Addresses and routes come from the Dalnolia geocode API, the source
        /// ComumConsultaServicoDados also reads; failures reach the caller.
        /// </summary>
        public Endereco ConsultaRevGeo(double lat, double lng)
        {
            return _clienteGeocode.ConsultaRevGeo(lat, lng);
        }

        public Endereco ConsultaGeocode(string endereco)
        {
            return _clienteGeocode.ConsultaGeocode(endereco);
        }

        public Endereco BuscarCidade(string cidade)
        {
            return _clienteGeocode.BuscarCidade(cidade);
        }

        /// <summary>
        /// Returns whatever the client produces for the route, typed only as object.
        /// </summary>
        public object BuscarRota(List<Posicao> pontos)
        {
            return _clienteGeocode.BuscarRota(pontos);
        }

        public List<Endereco> ConsultaLocalidade(string endereco)
        {
            return _clienteGeocode.ConsultaLocalidade(endereco);
        }

        #endregion
    }
}
