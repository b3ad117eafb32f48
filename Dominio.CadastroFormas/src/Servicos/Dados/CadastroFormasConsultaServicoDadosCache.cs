/*
 * Implements the shape query-data contract as a wrapper that holds an ICache and another
 * implementation of the same contract. CarregarVeiculosPorUsuario passes the call straight to the
 * wrapped service, so its result is whatever that service returns, for example the grouped
 * dictionary built by CadastroFormasConsultaServicoDadosBD when that class is the one wrapped. The
 * other members do not return data, and Dispose only drops this instance's reference to the cache.
 */
#region using's

using Contexto.CadastroFormas.Entidades;
using Dominio.CadastroFormas.Contratos.Dados;
using Dominio.CadastroFormas.ObjetoValor;
using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;
using System.Web.Http.OData.Query;

#endregion

namespace Dominio.CadastroFormas.Servicos.Dados
{
    public class CadastroFormasConsultaServicoDadosCache : ICadastroFormasConsultaServicoDados
    {
        /// <summary>
        /// Cache received in the constructor; Dispose sets this reference to null without releasing
        /// the cache itself.
        /// </summary>
        private ICache _cache;
        /// <summary>
        /// Wrapped query service that CarregarVeiculosPorUsuario delegates to; Dispose does not
        /// dispose it.
        /// </summary>
        private ICadastroFormasConsultaServicoDados _servico;

        public CadastroFormasConsultaServicoDadosCache(ICache cache, ICadastroFormasConsultaServicoDados servico)
        {
            _cache = cache;
            _servico = servico;
        }

        public IEnumerable<FormaOV> CarregarFormas(int codigoEmpresa)
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            _cache = null;
        }

        public IEnumerable<TabelasVerticaisEntidades> CarregarTiposEntidades(ODataQueryOptions queryOptions)
        {
            throw new NotImplementedException();
        }
        public IEnumerable<Forma> ConsultarFormas(ODataQueryOptions queryOptions)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<EntidadeOV> ConsultarEntidadesPorTipo(string descricao, int codigoTipoEntidade)
        {
            throw new NotImplementedException();
        }

        public FormaOV CarregarFormasCodigo(int codigoEmpresa, int codigo)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<FormaOV> ConsultarFormasFiltro(int codigoEmpresa, string descricao = "", int entidade = 0, bool referenciaDefinida = false, bool formaDefinida = false, int? codigoForma = null)
        {
            throw new NotImplementedException();
        }

        public Dictionary<int, List<Veiculo>> CarregarVeiculosPorOperacao(int codigoUsuario)
        {
            throw new NotImplementedException();
        }

        public Dictionary<int, List<Veiculo>> CarregarVeiculosPorUsuario(int codigoUsuario)
        {
            // Forwards the user code unchanged and returns the wrapped service's dictionary as is.
            return _servico.CarregarVeiculosPorUsuario(codigoUsuario);
        }

        public IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricos(ODataQueryOptions queryOptions)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<Operacoes> CarregarOperacoes(List<int> codigos)
        {
            throw new NotImplementedException();
        }
    }
}
