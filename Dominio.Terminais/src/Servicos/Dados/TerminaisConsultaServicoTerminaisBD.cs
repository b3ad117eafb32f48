/*
 * Answers terminal-domain queries: panels, lines, terminals, vehicles, links between stops and
 * inactive FCVs. It reads from three sources: the entity query service, a Dapper repository for
 * raw SQL, and a TerminaisConsultaServicoDadosBD helper built in the constructor from the same two
 * services for vertical-table reads. Most methods load whole entity sets or specification results
 * and then filter and project them in memory. CarregarTerminais feeds the two
 * CarregarIdentificadorTerminal methods, so each call to those reloads every company's terminals.
 * The public CarregarPaineisAtivos collects the companies that own panels and concatenates the
 * per-company results of its private overload.
 */
#region Referencias

using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Terminais.DB;
using Contexto.Terminais.Entidades;
using Contexto.Terminais.Entidades.TabelasVerticais;
using Contexto.Terminais.Entidades.TebelasConfiguracao;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.ObjetoValor;
using Dominio.Terminais.Contratos.Dados;
using static Dominio.Terminais.Enumeradores.Mnemonicos;
using Dominio.Terminais.ObjetoValor;
using Dominio.Terminais.ObjetoValor.PainelFinal;
using Dominio.Terminais.Servicos.Dados.Terminais;
using Dominio.Terminais.Especificacao;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral.Dominio.Contexto;
using Tabelas = Dominio.Terminais.Enumeradores.Mnemonicos.Tabelas;
#endregion

namespace Dominio.Terminais.Servicos.Dados
{
    public partial class TerminaisConsultaServicoTerminaisBD : ITerminaisConsultaServicoTerminais
    {
        private readonly IConsultaEntidadesDominioServico<ContextoTerminais> _servicoBD;
        private readonly IComumConsultaServicoDados _servicoComum;
        private readonly IRepositoryDapper _repositoryDapper;
        /// <summary>
        /// Vertical-table reader that shares this instance's entity and common services;
        /// CarregarTerminais uses it to read the Terminais table per company.
        /// </summary>
        private TerminaisConsultaServicoDadosBD bd;

        public TerminaisConsultaServicoTerminaisBD(IConsultaEntidadesDominioServico<ContextoTerminais> servicoBD,
            IComumConsultaServicoDados servicoComum,
            IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servicoBD;
            _servicoComum = servicoComum;
            _repositoryDapper = repositoryDapper;

            // The helper receives the same injected instances, so once Dispose releases them the
            // helper can no longer query either.
            bd = new TerminaisConsultaServicoDadosBD(_servicoBD, _servicoComum);
        }

        public void Dispose()
        {
            // Null-conditional calls let Dispose run even when a service was not supplied; the
            // Dapper repository is not disposed here.
            _servicoBD?.Dispose();
            _servicoComum?.Dispose();
        }

        /// <summary>
        /// Carregar a descrição de uma linha pelo seu Identificador
        /// </summary>
        /// <param name="identificadorLinha">Identificador da Linha a ser carregada</param>
        /// <returns>Retorna um model do tipo LinhaModelTerminais com o Identificador e a Descrição da Linha</returns>
        public LinhaModelTerminais CarregarDescricaoLinha(string identificadorLinha)
        {
            // TAB finds, for the app named 'APL_TER' and its table 'TBL_LIN', the vertical table
            // code and the field codes tagged 'CMP_COD' and 'CMP_DES'. TAB2 reads, through
            // DASHBOARD_STRING, the identifier and description of each non-deleted group-head row
            // (CODIGO = CODIGO_GRUPO). Single quotes in the identifier are doubled before
            // concatenation. Because the match uses LIKE, any % or _ in the identifier acts as a
            // wildcard. No company filter is applied, so a line from any company can match.
            string sqlProcedure = @"WITH TAB AS (
                            SELECT CAT.CODIGO_TABELAS_VERTICAIS, CA.CODIGO_EMPRESA,
                                (SELECT CATC.CODIGO_CAMPO_TABELA_VERTICAL FROM CONFIG_APP_TABELAS_CAMPOS CATC
                                    WHERE CATC.CODIGO_CONFIG_APP_TABELA = CAT.CODIGO AND CATC.IDENTIFICADOR = 'CMP_COD') AS IDENTIFICADOR,
                                (SELECT CATC.CODIGO_CAMPO_TABELA_VERTICAL FROM CONFIG_APP_TABELAS_CAMPOS CATC
                                    WHERE CATC.CODIGO_CONFIG_APP_TABELA = CAT.CODIGO AND CATC.IDENTIFICADOR = 'CMP_DES') AS DESCRICAO
                            FROM CONFIG_APP CA
                            JOIN CONFIG_APP_TABELAS CAT ON CAT.CODIGO_CONFIG_APP = CA.CODIGO
                            WHERE CA.NOME_APLICATIVO = 'APL_TER' AND CAT.IDENTIFICADOR = 'TBL_LIN'),
                        TAB2 AS (
                            SELECT TVR.CODIGO, TAB.CODIGO_EMPRESA AS CODIGOEMPRESA,
                                (SELECT VALOR FROM DASHBOARD_STRING(CODIGO_TABELAS_VERTICAIS, IDENTIFICADOR, TVR.CODIGO_GRUPO)) IDENTIFICADOR,
                                (SELECT VALOR FROM DASHBOARD_STRING(CODIGO_TABELAS_VERTICAIS, DESCRICAO, TVR.CODIGO_GRUPO)) DESCRICAO
                            FROM TAB
                            JOIN TAB_VERT_REPOSITORIO TVR ON TVR.CODIGO_TABELA = TAB.CODIGO_TABELAS_VERTICAIS
                            WHERE TVR.CODIGO = TVR.CODIGO_GRUPO AND TVR.APAGADO = 'F')

                        SELECT CODIGO CODIGOGRUPO, IDENTIFICADOR CODIGO, DESCRICAO FROM TAB2 WHERE IDENTIFICADOR LIKE '" +
                                     identificadorLinha?.Replace("'", "''") + "';";
            // A null result means no row matched; the columns CODIGOGRUPO, CODIGO and DESCRICAO
            // map onto Linhas.
            Linhas codLinha = _repositoryDapper.GetOne<Linhas>(sqlProcedure);

            // A missing line still yields a model that carries the requested identifier and a
            // fixed "not found" description, so callers never receive null from this method.
            if (codLinha == null)
                return new LinhaModelTerminais {CodigoPai = identificadorLinha, Descricao = "Linha não encontrada"};
            return new LinhaModelTerminais {CodigoPai = identificadorLinha, Descricao = codLinha.Descricao};
        }

        /// <summary>
        /// Carrega as Plataformas ativas para alimentar o objeto PainelAtivo que é enviado ao client e irá realizar o 
        /// controle dos acertos para cada plataforma, independente.
        /// </summary>
        /// <returns>Retorna uma lista de painelativo preenchida com as plataformas ativas</returns>
        public List<PainelAtivo> CarregarPaineisAtivos()
        {
            try
            {
                var paineisativos = new List<PainelAtivo>();

                // Distinct keeps each company to one pass, but the private overload reruns the
                // same panel specification, so panels are loaded once here and again for each
                // company.
                var codigosEmpresas =
                    _servicoBD.CarregarPorEspecificacoes(EspecificacaoTerminais.CarregarTodosPaineis())
                        .Select(x => x.CodigoEmpresa)
                        .Distinct()
                        .ToList();

                foreach (var codigosEmpresa in codigosEmpresas)
                {
                    paineisativos.AddRange(CarregarPaineisAtivos(codigosEmpresa));
                }

                return paineisativos;
            }
            catch (Exception e)
            {
                // Any failure is logged and turned into null rather than a partial list, so
                // callers must tell null apart from an empty list.
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Utilizado na tabela Painel Acerto para pegar o código e o nome do veiculo
        /// </summary>
        public VeiculoCadeirante CarregarVeiculo(int codigoVeiculo)
        {
            // When no vehicle matches, this default instance is returned instead of null.
            var veiculo = new VeiculoCadeirante();

            // All vehicles are loaded and then filtered by code in memory.
            var queryveiculo = _servicoBD.CarregarTodos<Veiculos>().AsQueryable();

            var listaveiculos = queryveiculo.Where(v => v.Codigo == codigoVeiculo).ToList();

            if (listaveiculos != null && listaveiculos.Any())
            {
                var veiculoItem = listaveiculos.FirstOrDefault();
                veiculo.CodigoVeiculo = veiculoItem.Codigo;
                // Only the exact value "T" counts as wheelchair-accessible.
                veiculo.Cadeirante = veiculoItem.Cadeirante.Equals("T");
                // A vehicle with no type gets type 0.
                veiculo.VeiculoTipo = veiculoItem.CodigoTipo.HasValue ? veiculoItem.CodigoTipo : 0;
            }

            return veiculo;
        }

        /// <summary>
        /// Busca os terminais existentes na tabela vertical Terminais
        /// </summary>
        /// <returns>A lista de terminais</returns>
        public List<Dominio.Terminais.ObjetoValor.Terminais> CarregarTerminais()
        {
            List<Dominio.Terminais.ObjetoValor.Terminais> terminais = new List<Dominio.Terminais.ObjetoValor.Terminais>();
            // The enum description is the identifier that configuration tables must carry to be
            // treated as the Terminais table.
            var identificador = Tabelas.Terminais.Descricao();

            // The list holds one company code per matching configuration table without removing
            // duplicates. A company with two matching configurations therefore has its terminals
            // added twice.
            var codigosEmpresa = _servicoBD.CarregarTodos<ConfiguracaoAppTabela>(c => c.ConfiguracaoApp)
                .Where(x => x.Identificador == identificador).Select(x => x.ConfiguracaoApp.CodigoEmpresa).ToList();

            codigosEmpresa.ForEach(e =>
            {
                var terminaisEmpresa = bd.CarregarTabelaVertical<Dominio.Terminais.ObjetoValor.Terminais>(e,
                    Tabelas.Terminais, "Codigo");

                // A company with no terminals, or a null result, is skipped.
                if (terminaisEmpresa == null || !terminaisEmpresa.Any()) return;
                // Materializing once avoids enumerating the helper's result again in AddRange.
                var enumerable = terminaisEmpresa as Dominio.Terminais.ObjetoValor.Terminais[] ?? terminaisEmpresa.ToArray();

                terminais.AddRange(enumerable);
            });

            return terminais;
        }

        /// <summary>
        /// Código (identificador) do terminal cujo grupo é o informado; null quando não há.
        /// </summary>
        public string CarregarIdentificadorTerminal(int codigoGrupoEntidade)
        {
            // Reloads every terminal on each call and returns the Codigo of the first one whose
            // group matches. For example, group 42 with no terminal in that group returns null.
            var terminal = CarregarTerminais().FirstOrDefault(x => x.CodigoGrupo == codigoGrupoEntidade);

            return terminal?.Codigo;
        }

        /// <summary>
        /// Terminais cujos grupos estão na lista informada.
        /// </summary>
        public List<Dominio.Terminais.ObjetoValor.Terminais> CarregarIdentificadorTerminalLista(List<int> codigoGrupoEntidade)
        {
            // Keeps every terminal whose group code is in the list, so an empty list yields an
            // empty result.
            return CarregarTerminais().Where(x => codigoGrupoEntidade.Contains(x.CodigoGrupo)).ToList();
        }

        /// <summary>
        /// Painéis não apagados de uma empresa: uma linha por painel e linha vinculada (uma só, sem
        /// linha, para o painel que não tem nenhuma), com o terminal do painel, o template e a
        /// configuração de enlaces e de texto dentro do terminal.
        /// </summary>
        private List<PainelAtivo> CarregarPaineisAtivos(int codigoEmpresa)
        {
            // The specification loads panels for all companies, which are then narrowed to this
            // company in memory.
            var paineis = _servicoBD.CarregarPorEspecificacoes(EspecificacaoTerminais.CarregarTodosPaineis())
                .Where(x => x.CodigoEmpresa == codigoEmpresa)
                .ToList();
            var codigosPaineis = paineis.Select(x => x.Codigo).ToList();

            // Template, view and column settings are eager-loaded. Grouping by panel and keeping
            // the first configuration gives each panel exactly one TemplateConfig in the
            // dictionary.
            var templates = _servicoBD.CarregarPorEspecificacoes(EspecificacaoTerminais.CarregarConfiguracaoTemplatePaineis(codigosPaineis),
                    x => x.TemplateConfig.Template, x => x.TemplateConfig.Visualizacao, x => x.TemplateConfig.Colunas)
                .ToList()
                .GroupBy(x => x.CodigoPainel)
                .ToDictionary(x => x.Key, x => x.First().TemplateConfig);

            var linhas = _servicoBD.CarregarTodos<PainelLinha>()
                .Where(x => codigosPaineis.Contains(x.CodigoPainel))
                .ToList();

            var paineisAtivos = new List<PainelAtivo>();

            foreach (var painel in paineis)
            {
                TemplateConfig templateConfig;
                // A panel without a template leaves templateConfig null; the null-conditionals
                // below then fall back to their defaults.
                templates.TryGetValue(painel.Codigo, out templateConfig);

                // When a template has several view or column settings, the last one in each
                // collection is used.
                var visualizacao = templateConfig?.Visualizacao?.LastOrDefault();
                var colunas = templateConfig?.Colunas?.LastOrDefault();

                var linhasPainel = linhas.Where(x => x.CodigoPainel == painel.Codigo).Select(x => x.CodigoLinha).ToList();
                // A panel with no lines still yields one entry, with Linha null, so it is never
                // dropped from the result.
                if (!linhasPainel.Any())
                    linhasPainel.Add(null);

                // Terminal and origin terminal both start as the panel's CodigoLocal. Without a
                // template, QtdEnlaces and CodigoTemplate default to 0, DescricaoTemplate to null
                // and ExibeTextoDentroEnum to Falso.
                paineisAtivos.AddRange(linhasPainel.Select(linha => new PainelAtivo
                {
                    CodigoPainel = painel.Codigo.ToString(),
                    CodigoTerminal = painel.CodigoLocal,
                    CodigoTerminalOrigem = painel.CodigoLocal,
                    Linha = linha,
                    QtdEnlaces = visualizacao?.ConsiderarEnlaces ?? 0,
                    CodigoTemplate = templateConfig?.CodigoTemplate ?? 0,
                    DescricaoTemplate = templateConfig?.Template?.Descricao,
                    ExibeTextoDentroEnum = colunas?.ExibeTextoDentroTerminal ?? Contexto.Terminais.Tipos.TiposLogicos.Falso
                }));
            }

            return paineisAtivos;
        }

        public VeiculoCadeirante CarregarVeiculoFcv(int codigoFCV)
        {
            var queryveiculo = _servicoBD.CarregarTodos<Veiculos>().AsQueryable();
            var querylinhatabelavinculo = _servicoBD.CarregarTodos<LinhasTabelasVeiculo>().AsQueryable();
            // Joins vehicle–line-table links to vehicles and keeps only open links (DataHoraFim
            // null) for the given FCV. The first match is projected with the raw wheelchair flag,
            // and the result is null when there is no match, unlike CarregarVeiculo.
            VeiculoCadeirante veiculo = querylinhatabelavinculo.Join(queryveiculo, lt => lt.CodigoVeiculo, v => v.Codigo, (lt, v) => new { lt, v }).Where(h => h.lt.CodigoLinhaTabela == codigoFCV && h.lt.DataHoraFim == null).Select(v => new VeiculoCadeirante { CadeiranteBase = v.v.Cadeirante, CodigoVeiculo = v.v.Codigo, IdentificadorVeiculo = v.v.Identificador, VeiculoTipo = v.v.CodigoTipo}).FirstOrDefault();

            if (veiculo != null)
            {
                // The boolean flag is derived after projection from the raw value; only "T" is
                // true.
                veiculo.Cadeirante = veiculo.CadeiranteBase == "T";
            }
            return veiculo;
        }

        public PlataformaDistanciaTerminal CarregarPlataformaDistancia(int cdGrupoEnlaceAtual, int cdGrupoProximoEnlace, int? codigoLinha)
        {
            // The specification filters links by the current group, the next group and the
            // optional line code.
            var enlaces = this._servicoBD.CarregarPorEspecificacoes(EspecificacaoTerminais.CarregarLinhaEnlace(cdGrupoEnlaceAtual, cdGrupoProximoEnlace, codigoLinha));
            var plataformaDistancia = (from linhaEnlace in enlaces
                                      select new PlataformaDistanciaTerminal
                                      {
                                            Plataforma = linhaEnlace.Plataforma,
                                            Distancia = linhaEnlace.DistanciaTotal
                                      }
                                      );
            // Only the first matching link's platform and total distance are returned, or null
            // when none matches.
            return plataformaDistancia.FirstOrDefault();
        }

        public IEnumerable<FcvInativa> CarregarFcvInativasTerminais(int tempoLimite)
        {
            // The time limit is sent to the stored procedure as a string under the TEMPO_LIMITE
            // key.
            Dictionary<string, object> parametros = new Dictionary<string, object> {{ "TEMPO_LIMITE", tempoLimite.ToString() }};
            return 
            _servicoBD.ExecutarProcedure<FcvInativa>(
                "PROC_CONSULTA_FCV_INATIVA", parametros);
        }

        /// <summary>
        /// Carregar a descrição de uma linha pelo seu Identificador
        /// </summary>
        /// <param name="identificadorLinha">Identificador da Linha a ser carregada</param>
        /// <param name="codigoEmpresa">Código da empresa em contexto</param>
        /// <returns>Retorna um model do tipo LinhaModelTerminais com o Identificador e a Descrição da Linha</returns>      
        public LinhaModelTerminais CarregarDescricaoLinhaPorEmpresa(string identificadorLinha, int codigoEmpresa)
        {
            // Single quotes are doubled before the identifier is interpolated into the LIKE
            // clause.
            var identificadorSeguro = identificadorLinha?.Replace("'", "''");
            // The query matches CarregarDescricaoLinha but adds a filter on CODIGOEMPRESA, an
            // integer interpolated directly into the text.
            string sqlProcedure = $@"WITH TAB AS (
                            SELECT CAT.CODIGO_TABELAS_VERTICAIS, CA.CODIGO_EMPRESA,
                                (SELECT CATC.CODIGO_CAMPO_TABELA_VERTICAL FROM CONFIG_APP_TABELAS_CAMPOS CATC
                                    WHERE CATC.CODIGO_CONFIG_APP_TABELA = CAT.CODIGO AND CATC.IDENTIFICADOR = 'CMP_COD') AS IDENTIFICADOR,
                                (SELECT CATC.CODIGO_CAMPO_TABELA_VERTICAL FROM CONFIG_APP_TABELAS_CAMPOS CATC
                                    WHERE CATC.CODIGO_CONFIG_APP_TABELA = CAT.CODIGO AND CATC.IDENTIFICADOR = 'CMP_DES') AS DESCRICAO
                            FROM CONFIG_APP CA
                            JOIN CONFIG_APP_TABELAS CAT ON CAT.CODIGO_CONFIG_APP = CA.CODIGO
                            WHERE CA.NOME_APLICATIVO = 'APL_TER' AND CAT.IDENTIFICADOR = 'TBL_LIN'),
                        TAB2 AS (
                            SELECT TVR.CODIGO, TAB.CODIGO_EMPRESA AS CODIGOEMPRESA,
                                (SELECT VALOR FROM DASHBOARD_STRING(CODIGO_TABELAS_VERTICAIS, IDENTIFICADOR, TVR.CODIGO_GRUPO)) IDENTIFICADOR,
                                (SELECT VALOR FROM DASHBOARD_STRING(CODIGO_TABELAS_VERTICAIS, DESCRICAO, TVR.CODIGO_GRUPO)) DESCRICAO
                            FROM TAB
                            JOIN TAB_VERT_REPOSITORIO TVR ON TVR.CODIGO_TABELA = TAB.CODIGO_TABELAS_VERTICAIS
                            WHERE TVR.CODIGO = TVR.CODIGO_GRUPO AND TVR.APAGADO = 'F')

                        SELECT CODIGO CODIGOGRUPO, IDENTIFICADOR CODIGO, DESCRICAO FROM TAB2 WHERE IDENTIFICADOR LIKE '{identificadorSeguro}' AND CODIGOEMPRESA = {codigoEmpresa};";
            // A null result here means no line with this identifier exists for the given company.
            Linhas codLinha = _repositoryDapper.GetOne<Linhas>(sqlProcedure);

            if (codLinha == null)
                return new LinhaModelTerminais { CodigoPai = identificadorLinha, Descricao = "Linha não encontrada" };
            return new LinhaModelTerminais { CodigoPai = identificadorLinha, Descricao = codLinha.Descricao };
        }

        public string CarregarTerminal(string codigo)
        {
            try
            {
                // A non-numeric code throws FormatException, which is caught below and reported as
                // "F". A null code converts to 0 and searches group 0.
                var codigoGrupo = Convert.ToInt32(codigo);
                // All vertical-repository rows are loaded and then filtered by group in memory.
                var terminais = _servicoBD.CarregarTodos<TabelaVerticalRepositorio>().AsQueryable()
                .Where(x => x.CodigoGrupo == codigoGrupo).ToList();

                // The group counts as a terminal when any of its rows holds the string value "T".
                var terminaisEntidade = terminais.FirstOrDefault(x => x.ValorString == "T");

                return terminaisEntidade != null ? "T" : "F";
            }
            catch (Exception e)
            {
                // Errors here go to the console rather than the Logger used elsewhere, and the
                // method reports "F".
                Console.WriteLine(e);
                return "F";
            }

        }
    }
}
