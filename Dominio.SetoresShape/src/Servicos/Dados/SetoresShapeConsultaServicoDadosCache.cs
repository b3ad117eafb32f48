/*
 * Implements the vehicle and sector query contract by wrapping another implementation of the same
 * contract, received in the constructor along with an ICache. Callers hold this object in place of
 * the wrapped service. Each call passes straight to that service, and whatever sequence or object
 * comes back is returned unchanged. CarregarRastreamentoHistoricoPorMetros is the one method that
 * changes the arguments it forwards.
 */
using AutoMapper;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.Especificacao;
using Dominio.SetoresShape.ObjetoValor;
using InfraEstrutura.Geral;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Http.OData.Query;

namespace Dominio.SetoresShape.Servicos.Dados
{
    /// <summary>
    /// Every method shown forwards directly to the wrapped service. No result here is read from or
    /// written to _cache.
    /// </summary>
    public class SetoresShapeConsultaServicoDadosCache : Contratos.Aplicacao.ISetoresShapeConsultaServicoDados
    {

        private readonly ICache _cache;
        /// <summary>
        /// Typed as the same interface this class implements, so any implementation can be wrapped,
        /// including another wrapper.
        /// </summary>
        private readonly Contratos.Aplicacao.ISetoresShapeConsultaServicoDados _servico;
        /// <summary>
        /// Neither argument is checked for null, so a null servico only fails, with a
        /// NullReferenceException, on the first forwarded call.
        /// </summary>
        public SetoresShapeConsultaServicoDadosCache(Contratos.Aplicacao.ISetoresShapeConsultaServicoDados servico, ICache cache)
        {
            this._cache = cache;
            this._servico = servico;
        }

        public IEnumerable<Setor> CarregarSetoresAreasECoordenadas()
        {
            return _servico.CarregarSetoresAreasECoordenadas();
        }

        public IEnumerable<VeiculoItemGrid> CarregarVeiculosParaGrid()
        {
            return _servico.CarregarVeiculosParaGrid();
        }

        public IEnumerable<OperacaoVinculadaVeiculo> CarregarOperacoesVinculadasVeiculos()
        {
            return _servico.CarregarOperacoesVinculadasVeiculos();
        }

        public IEnumerable<VeiculoPeriodico> CarregarUltimosPeriodicos()
        {
            return _servico.CarregarUltimosPeriodicos();
        }

        public Contexto.SetoresShape.Entidades.UsuarioConfiguracao CarregarConfiguracaoUsuario(int codigoEmpresa)
        {
            return _servico.CarregarConfiguracaoUsuario(codigoEmpresa);
        }

        /// <summary>
        /// This always starts a fresh walk: distance 0, factor 1, no dates and no previous point.
        /// The caller's optional arguments are ignored.
        /// </summary>
        public IEnumerable<Contexto.SetoresShape.Entidades.RastreamentoHistorico> CarregarRastreamentoHistoricoPorMetros(int metros, int codigoVeiculo, double distancia = 0, int fator = 2, System.DateTime? dataHora = null, System.DateTime? dataHoraMax = null, RastreamentoHistorico rhLast = null)
        {
            // Only metros and codigoVeiculo reach the wrapped service. For example, a call with
            // metros 100, distancia 500 and fator 2 is forwarded as (100, codigoVeiculo, 0, 1,
            // null, null, null).
            return _servico.CarregarRastreamentoHistoricoPorMetros(metros, codigoVeiculo, 0, 1, null, null, null); 
        }

        public IEnumerable<GrupoControleVeiculo> CarregarGruposControleVeiculos()
        {
            return _servico.CarregarGruposControleVeiculos();
        }

        /// <summary>
        /// Arguments keep their order, user code first and company code second, so swapping them at
        /// a call site is not caught here.
        /// </summary>
        public ConfiguracaoMarker CarregarConfiguracaoMarkerUsuario(int codigoUsuario, int codigoEmpresa)
        {
            return _servico.CarregarConfiguracaoMarkerUsuario(codigoUsuario, codigoEmpresa);
        }

        /// <summary>
        /// The OData options object is passed on as received, so any filter or paging it carries is
        /// left to the wrapped service.
        /// </summary>
        public IEnumerable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarTiposVeiculos(queryOptions);
        }

        public VeiculoItemGrid CarregarVeiculosParaGridDetalhes(int codigoVeiculo)
        {
            return _servico.CarregarVeiculosParaGridDetalhes(codigoVeiculo);
        }

        public IEnumerable<RastreamentoHistorico> CarregarHistoricoVeiculo(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarHistoricoVeiculo(queryOptions);
        }

        public IEnumerable<TipoVeiculo> CarregarTiposVeiculosConfiguracaoUsuario(int codigoEmpresa)
        {
            return _servico.CarregarTiposVeiculosConfiguracaoUsuario(codigoEmpresa);
        }
    }
}
