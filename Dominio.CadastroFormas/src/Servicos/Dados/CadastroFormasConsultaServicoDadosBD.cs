/*
 * Reads shape data for the shape registry from two sources: an entity query service over
 * ContextoCadastroFormas for OData and specification queries, and a Dapper repository for
 * hand-written SQL. ConsultarFormasFiltro builds the main shape query from two chained CTEs plus a
 * parameter object, and CarregarFormas and CarregarFormasCodigo reuse it with fixed arguments.
 * Entity lookups by type go through vertical tables, where an entity is a group of repository
 * values keyed by field code, and are assembled from several specification queries per group.
 */
#region using's

using Contexto.CadastroFormas.DB;
using Contexto.CadastroFormas.Entidades;
using Dominio.CadastroFormas.Contratos.Dados;
using Dominio.CadastroFormas.ObjetoValor;
using Dominio.CadastroFormas.Especificacao;
using Dominio.Geral.Especificacoes;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http.OData.Query;

#endregion

namespace Dominio.CadastroFormas.Servicos.Dados
{
    public class CadastroFormasConsultaServicoDadosBD : ICadastroFormasConsultaServicoDados
    {
        /// <summary>
        /// Entity query service used for OData, specification and eager-loading queries; disposed
        /// by Dispose.
        /// </summary>
        private IConsultaEntidadesDominioServico<ContextoCadastroFormas> _servicoBD;
        /// <summary>
        /// Dapper repository used for the raw SQL in CarregaTodasFormasCoordenadas and
        /// ConsultarFormasFiltro.
        /// </summary>
        private IRepositoryDapper _repositoryDapper;

        public CadastroFormasConsultaServicoDadosBD(IConsultaEntidadesDominioServico<ContextoCadastroFormas> servicoBD, IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servicoBD;
            _repositoryDapper = repositoryDapper;
        }

        /// <summary>
        /// Empty description, entity 0 and both flags false switch off every optional filter, so
        /// this returns all shapes that pass the company conditions.
        /// </summary>
        public IEnumerable<FormaOV> CarregarFormas(int codigoEmpresa)
        {
            return ConsultarFormasFiltro(codigoEmpresa, "", 0, false, false);
        }

        /// <summary>
        /// Releases the entity query service passed to the constructor.
        /// </summary>
        public void Dispose()
        {
            _servicoBD.Dispose();
        }

        public IEnumerable<TabelasVerticaisEntidades> CarregarTiposEntidades(ODataQueryOptions queryOptions)
        {
            // The OData options (filter, order, paging) are applied by the query service, not
            // here.
            return _servicoBD.CarregarPorODataQuery<TabelasVerticaisEntidades>(queryOptions);

        }

        public IEnumerable<Forma> ConsultarFormas(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<Forma>(queryOptions);

        }

        public FormaOV CarregarFormasCodigo(int codigoEmpresa, int codigo)
        {
            // The code is passed as codigoForma, so the SQL condition F.CODIGO = @codigoForma
            // narrows the result to that shape; the first row, or null when nothing matches, is
            // returned.
            var formas = ConsultarFormasFiltro(codigoEmpresa, "",0,false,false,codigo);

            if (formas != null && formas.Any())
            {
                return formas.FirstOrDefault();
            }

            return null;

        }

        public Dictionary<int, List<Veiculo>> CarregarVeiculosPorUsuario(int codigoUsuario)
        {
            var especificacao = CadastroFormasEspecificacao.CarregarVeiculosPorUsuario(codigoUsuario);

            // v => v.Veiculo is passed along with the specification; the projection below reads
            // a.Veiculo.Placa, so each row needs its Veiculo.
            var lista = _servicoBD.CarregarPorEspecificacoes<VeiculosUsuario>(especificacao,
                                                                v => v.Veiculo
                                                                ).ToList();

            // Groups rows by operation code. For example, rows with operations 3, 3 and 8 give
            // keys 3 (two vehicles) and 8 (one vehicle); an operation with no rows has no key.
            return lista.GroupBy(v => v.CodigoOperacao)
                              .ToDictionary(v => v.Key,
                                            v => v.Select(a => new Veiculo
                                            {
                                                Codigo = a.CodigoVeiculo,
                                                Identificador = a.IdentificadorVeiculo,
                                                Placa = a.Veiculo.Placa
                                            }).ToList()
                                            );
        }


        public IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricos(ODataQueryOptions queryOptions)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<Operacoes> CarregarOperacoes(List<int> codigos)
        {
            var especificacao = CadastroFormasEspecificacao.CarregarOperacoes(codigos);

            return _servicoBD.CarregarPorEspecificacoes<Operacoes>(especificacao);
        }

        public IEnumerable<FormaCoordenada> CarregaTodasFormasCoordenadas(string codigosFormas)
        {
            var retorno = new List<FormaCoordenada>();

            int numero;
            // Splits on commas, trims, and keeps only entries that parse as int. For example, "
            // 12, abc,7 " becomes "12,7", and null becomes an empty string whose single empty
            // entry is dropped.
            var codigosSeguros = string.Join(",", (codigosFormas ?? string.Empty).Split(',')
                                                    .Select(c => c.Trim())
                                                    .Where(c => int.TryParse(c, out numero)));

            // If no entry survives, there is nothing to look up and an empty list is returned.
            if (string.IsNullOrEmpty(codigosSeguros))
                return retorno;

            // The surviving integer list is placed directly inside the IN clause.
            string query =
                $@"SELECT 
                        CODIGO AS CODIGO, 
                        CODIGOFORMA AS CODIGOFORMA, 
                        LATITUDE AS LATITUDE, 
                        LONGITUDE AS LONGITUDE, 
                        SEQUENCIA AS SEQUENCIA
                        FROM FORMAS_COORDENADAS
                        WHERE CODIGOFORMA IN ({codigosSeguros})";

            IEnumerable<FormaCoordenada> coordenadasFormas = _repositoryDapper.GetList<FormaCoordenada>(query);

            retorno = coordenadasFormas.ToList();

            return retorno;
        }

        public IEnumerable<FormaOV> ConsultarFormasFiltro(int codigoEmpresa, string descricao, int entidade, 
                                                          bool referenciaDefinida, bool formaDefinida, int? codigoForma = null)
        {

            #region Sql

            // The FA join uses the association with the lowest CODIGO, so a shape with several
            // vehicle associations still yields one row. Because O comes from a LEFT JOIN, the
            // condition @codigoEmpresa = O.CODIGOEMPRESA also drops shapes with no association
            // whose operation belongs to the company. TVR matches the shape's external code
            // against an IDENTIFICADOR value of the same vertical table.
            var sql = @"
                    SELECT F.CODIGO,
                           F.DESCRICAO,
                           F.TIPO,
                           F.DATALIM,
                           F.ATIVO,
                           F.TEMPOPARADA,
                           F.RAIOCIRCULAR,
                           F.REDUZIRVELOCIDADEACIMADA,
                           F.RAIOCIRCULARAMARELA,
                           F.CALCULARTEMPOACIMADOLIMITEPARADA,
                           TVE.ENTIDADE AS ENTIDADEDESCRICAO,
                           F.CODIGOEXTERNO,
                           F.COR,
                           F.CORFUNDO,
                           F.ALERTARCHEGADA,
                           F.BUFFERPERMITIDO,
                           F.BUFFERFORA,
                           F.PERMITIREXECUTARPROCESSAMENTO,
                           F.ENVIARALERTAFORADEROTA,
                           F.UTILIZARMONITORAMENTO,
                           F.INTEGRACAOGSAN,
                           FA.OPERACAO,
                           O.DESCRICAO as DESCRICAOOPERACAO
                    FROM FORMAS F
					LEFT JOIN FORMAS_ASSOCIACAO_VEICULO FA ON FA.CODIGO = (SELECT MIN(CODIGO) FROM FORMAS_ASSOCIACAO_VEICULO FA2 WHERE FA2.FORMA = F.CODIGO)
					LEFT JOIN OPERACOES O ON O.CODIGO = FA.OPERACAO 
                    LEFT OUTER JOIN TABELAS_VERTICAIS_ENTIDADES TVE ON F.ENTIDADE = TVE.CODIGO
                    LEFT JOIN TABELAS_VERTICAIS_REPOSITORIO AS TVR ON TVR.VALORSTRING = F.CODIGOEXTERNO
                    AND TVR.CODIGOCAMPO = 
                        (SELECT 
                            TVC.CODIGO
                        FROM
                            TABELAS_VERTICAIS_CAMPOS AS TVC
                        WHERE
                            TVC.TABELA = TVR.TABELA
                                AND TVC.DESCRICAO = 'IDENTIFICADOR')
                    WHERE
                      (F.CODIGO = @codigoForma OR @codigoForma IS NULL)
                        AND (TVR.VALORSTRING IS NOT NULL OR @referenciaDefinida = 0)
                        AND (F.CODIGOEXTERNO IS NOT NULL OR @formaDefinida = 0)
						AND (@codigoEmpresa = O.CODIGOEMPRESA)
						AND (@codigoEmpresa = F.CODIGOEMPRESA)
                        AND ((@descricao IS NULL AND @entidade = 0) OR F.CODIGOEXTERNO IN (SELECT CTE2.VALORSTRING FROM CTE2))";

            #endregion

            #region Withs

            #region With CTE1

            // CTE1 collects the DESCRICAO, IDENTIFICADOR and APELIDO values of every vertical
            // table; CTE2 reads it, so it must come first.
            var sqlCTE1 = @"
            WITH CTE1 AS(
                                      SELECT TVR.CODIGO,
                                             TVR.VALORSTRING,
                                             TVR.CODIGOCAMPO,
                                             TVR.TABELA,
                                             TVC.DESCRICAO
                                      FROM TABELAS_VERTICAIS_REPOSITORIO TVR
                                             INNER JOIN TABELAS_VERTICAIS_CAMPOS TVC ON TVR.CODIGOCAMPO = TVC.CODIGO
                                                                                        AND TVR.TABELA = TVC.TABELA
                                      WHERE TVC.DESCRICAO IN('DESCRICAO', 'IDENTIFICADOR', 'APELIDO'))";

            #endregion

            #region With CTE2

            // When @descricao is null, the description condition is skipped, so CTE2 keeps the
            // values of every entity (or of @entidade). The main SELECT filters by CTE2 only when
            // a description or an entity is given.
            var sqlCTE2 = @"CTE2 AS(
                                      SELECT CTE1.VALORSTRING,
                                             CTE1.DESCRICAO,
                                             CTE1.TABELA
                                      FROM CTE1
                                             INNER JOIN CODIGOS_ENTIDADES_VW AS REL ON REL.CODIGOGRUPO = CTE1.VALORSTRING
                                      WHERE (@descricao IS NULL OR TABELA IN (SELECT TABELA FROM CTE1 C WHERE C.VALORSTRING LIKE '%' || @descricao || '%'))
                                      and (@entidade = 0 OR REL.ENTIDADE = @entidade))";

            #endregion

            #endregion

            #region Parametros

            // An empty description becomes null so the SQL checks @descricao IS NULL work. The
            // booleans become 1 or 0 because the SQL compares them with 0; for example,
            // referenciaDefinida true gives 1, which makes a matching TVR row mandatory.
            var parametros = new
            {
                codigoEmpresa,
                descricao = string.IsNullOrEmpty(descricao) ? null : descricao,
                entidade,
                codigoForma = codigoForma,
                referenciaDefinida = referenciaDefinida ? 1 : 0,
                formaDefinida = formaDefinida ? 1 : 0
            };

            #endregion

            var withCTE1 = sqlCTE1;
            var withCTE2 = sqlCTE2;

            // Produces "WITH CTE1 AS(...), CTE2 AS(...) SELECT ...", the order the main SELECT
            // needs in order to read CTE2.
            sql = $@"{withCTE1}, {withCTE2} {sql}";

            return _repositoryDapper.GetList<FormaOV>(sql, parametros);
        }

        public IEnumerable<EntidadeOV> ConsultarEntidadesPorTipo(string descricao, int codigoTipoEntidade)
        {
            // Runs the whole lookup on a task and then blocks on Wait, so the method is still
            // synchronous for its caller.
            var tarefa = Task<List<EntidadeOV>>.Factory.StartNew(() =>
            {
                var listaRetorno = new List<EntidadeOV>();
                object obj = new object();

                // Loads the repository rows of the type's table, keeps each distinct group code
                // once, and creates one EntidadeOV per group to fill in.
                Parallel.ForEach(_servicoBD.CarregarPorEspecificacoes<TabelaVerticalRepositorio>(CadastroFormasEspecificacao.CarregarEntidadesPorTabela(codigoTipoEntidade)).Select(r => r.CodigoGrupo).Distinct().ToList().Select(grupo => new EntidadeOV { CodigoGrupoEntidade = grupo }), (x) =>
                {
                    // The lock covers the whole body, so the groups are processed one at a time
                    // and listaRetorno, a plain List, is only touched under it. The order of the
                    // result follows the order in which iterations take the lock, not the group
                    // order.
                    lock (obj)
                    {

                        var especificacaoEntidadePorRepositorio = CadastroFormasEspecificacao.CarregarEntidadePorCodigoGrupo(x.CodigoGrupoEntidade, codigoTipoEntidade);

                        var entidadesAInserir = _servicoBD.CarregarPorEspecificacoes<TabelaVerticalRepositorio>(especificacaoEntidadePorRepositorio).ToList();

                        if (entidadesAInserir != null && entidadesAInserir.Any())
                        {

                            var especificacaoCampoPorTipo = CadastroFormasEspecificacao.CarregarCamposPorTabela(codigoTipoEntidade);

                            var camposPorTipo = _servicoBD.CarregarPorEspecificacoes<TabelaVerticalCampo>(especificacaoCampoPorTipo);

                            if (camposPorTipo != null && camposPorTipo.Any())
                            {
                                // The description comes from the first of the group's rows whose
                                // field is DESCRICAO or APELIDO, and the identifier from the first
                                // whose field is CODIGO or IDENTIFICADOR; a group missing either
                                // is left out.
                                var campoDescricao = camposPorTipo.Where(a => a.Descricao == "DESCRICAO" || a.Descricao == "APELIDO").ToList();

                                if (campoDescricao != null)
                                    x.Descricao = entidadesAInserir.FirstOrDefault(ca => campoDescricao.Select(c => c.Codigo).Contains(ca.CodigoCampo))?.ValorString;

                                var campoIdentificador = camposPorTipo.Where(a => a.Descricao == "CODIGO" || a.Descricao == "IDENTIFICADOR").ToList();

                                if (campoIdentificador != null)
                                    x.Identificador = entidadesAInserir.FirstOrDefault(r => campoIdentificador.Select(c => c.Codigo).Contains(r.CodigoCampo))?.ValorString;

                                if (x.Descricao != null && x.Identificador != null)
                                    listaRetorno.Add(x);
                            }
                        }
                    }
                });

                return listaRetorno;
            });

            tarefa.Wait();

            var retorno = tarefa.Result;

            // The term is uppercased and compared with an ordinal Contains on both values. For
            // example, "abc" becomes "ABC", which matches "XABCY" but not "xabcy".
            if (!string.IsNullOrEmpty(descricao))
                retorno = retorno.Where(x => x.Identificador.Contains(descricao.ToUpper()) ||
                                         x.Descricao.Contains(descricao.ToUpper())).ToList();

            return retorno;
        }

    }
}
