/*
 * Queries for the shapes registry are served through two layers built in the constructor: a
 * database layer made from the injected domain service and Dapper repository, and a cache layer
 * wrapped around it. Most methods call the database layer directly. Only vehicle lookups by user
 * go through the cache layer, and tracking history reads the domain service itself. Each public
 * method follows the same pattern of delegating inside a try, logging with Logger.Error on failure
 * and returning null.
 */
#region using's

using Contexto.CadastroFormas.DB;
using Contexto.CadastroFormas.Entidades;
using Dominio.CadastroFormas.Contratos.Dados;
using Dominio.CadastroFormas.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;

using System.Web.Http.OData.Query;

#endregion

namespace Dominio.CadastroFormas.Servicos.Dados
{
    /// <summary>
    /// Every query here traps exceptions, logs them and returns null, so callers must treat null as
    /// failure rather than as an empty result.
    /// </summary>
    [ActiveClassUnityDados]
    public class CadastroFormasConsultaServicoDados : ICadastroFormasConsultaServicoDados
    {
        /// <summary>
        /// The same domain service instance is handed to the database layer, so disposing it here
        /// leaves that layer holding a disposed service.
        /// </summary>
        private IConsultaEntidadesDominioServico<ContextoCadastroFormas> _servicoBD;
        private ICache _cache;
        private CadastroFormasConsultaServicoDadosBD _servicoFormasBD;
        private CadastroFormasConsultaServicoDadosCache _servicoFormasCache;

        /// <summary>
        /// Both layers are built here, so their lifetime follows this object's lifetime rather than
        /// the container's.
        /// </summary>
        public CadastroFormasConsultaServicoDados(IConsultaEntidadesDominioServico<ContextoCadastroFormas> servicoBD, ICache cache, IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servicoBD;
            _cache = cache;
            // The cache layer wraps the database layer, so vehicle lookups by user pass through
            // the cache object before reaching the database.
            _servicoFormasBD = new CadastroFormasConsultaServicoDadosBD(_servicoBD, repositoryDapper);
            // The cache layer gets the database layer itself, not a fresh one, so cache misses
            // reuse the same domain service and Dapper repository.
            _servicoFormasCache = new CadastroFormasConsultaServicoDadosCache(_cache, _servicoFormasBD);
        }

        /// <summary>
        /// The database layer turns this into the filtered query with every optional filter off, so
        /// only the company code narrows the result.
        /// </summary>
        public IEnumerable<FormaOV> CarregarFormas(int codigoEmpresa)
        {
            try
            {
                return _servicoFormasBD.CarregarFormas(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }


        /// <summary>
        /// Only the database service is disposed; the Dapper repository and the inner layers are
        /// not disposed here.
        /// </summary>
        public void Dispose()
        {
            _servicoBD.Dispose();
            // Clearing the field does not clear the reference the cache layer keeps, so entries
            // stay reachable through that layer.
            _cache = null;
        }

        /// <summary>
        /// The OData options are applied by the domain service; a malformed option that throws
        /// there also ends up as null.
        /// </summary>
        public IEnumerable<TabelasVerticaisEntidades> CarregarTiposEntidades(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoFormasBD.CarregarTiposEntidades(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<Forma> ConsultarFormas(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoFormasBD.ConsultarFormas(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }



        /// <summary>
        /// Arguments pass through unchanged. For example ("", 0, false, false) with no shape code
        /// asks for every shape of the company, while a non-empty descricao triggers the
        /// vertical-table text search.
        /// </summary>
        public IEnumerable<FormaOV> ConsultarFormasFiltro(int codigoEmpresa, string descricao, int entidade, bool referenciaDefinida, bool formaDefinida, int? codigoForma = null)
        {
            try
            {
                return _servicoFormasBD.ConsultarFormasFiltro(codigoEmpresa, descricao, entidade, referenciaDefinida, formaDefinida, codigoForma);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }

        /// <summary>
        /// The database layer waits on an inner task, so an error inside it arrives here wrapped in
        /// an AggregateException; it is still caught and logged.
        /// </summary>
        public IEnumerable<EntidadeOV> ConsultarEntidadesPorTipo(string descricao, int codigoTipoEntidade)
        {
            try
            {
                return _servicoFormasBD.ConsultarEntidadesPorTipo(descricao, codigoTipoEntidade);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }

        /// <summary>
        /// Null also comes back when no shape with that code exists for the company, so a caller
        /// cannot tell a missing shape from a failed query.
        /// </summary>
        public FormaOV CarregarFormasCodigo(int codigoEmpresa, int codigo)
        {
            try
            {
                return _servicoFormasBD.CarregarFormasCodigo(codigoEmpresa, codigo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }


        public Dictionary<int, List<Veiculo>> CarregarVeiculosPorOperacao(int codigoUsuario)
        {
            // This member always throws; use CarregarVeiculosPorUsuario for the grouping by
            // operation.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Whether the answer comes from the cache or the database is decided inside the cache
        /// layer; an exception from either becomes null.
        /// </summary>
        public Dictionary<int, List<Veiculo>> CarregarVeiculosPorUsuario(int codigoUsuario)
        {
            try
            {
                return _servicoFormasCache.CarregarVeiculosPorUsuario(codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }

        public IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricos(ODataQueryOptions queryOptions)
        {
            try
            {
                // History is read straight from the database service, not through the BD layer,
                // whose version of this method throws.
                return _servicoBD.CarregarPorODataQuery<RastreamentoHistorico>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }



        /// <summary>
        /// The code list goes unchanged to the specification.
        /// </summary>
        public IEnumerable<Operacoes> CarregarOperacoes(List<int> codigos)
        {
            try
            {
                return _servicoFormasBD.CarregarOperacoes(codigos);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }

    }
}
