/*
 * Decorator over another IMotoristaConsultaServidoDados. Every query below except CarregarEmpresas
 * is passed straight to the wrapped service with no caching. CarregarEmpresas reads the company
 * list through ICache under the key from GerarChaveCache.GetKeyEmpresas.
 */
using Dominio.Motoristas.ObjetoValor;
using InfraEstrutura.Geral;
using System.Linq.Expressions;
using Contexto.Motoristas.Entidades;
using Dominio.Motoristas.Contratos.Dados;
using Dominio.Comum.ObjetoValor;
using System.Web.Http.OData.Query;
using System.Collections.Generic;
using System.Linq;
using Dominio.Motoristas.Especificacao;

namespace Dominio.Motoristas.Servicos.Dados
{
    public partial class MotoristaConsultaServidoDadosCache : IMotoristaConsultaServidoDados
    {
        private ICache _cache;
        /// <summary>
        /// The service that does the actual loading; Dispose disposes it.
        /// </summary>
        private IMotoristaConsultaServidoDados _servico;

        public MotoristaConsultaServidoDadosCache(ICache cache, IMotoristaConsultaServidoDados sevico)
        {
            _cache = cache;
            _servico = sevico;
        }

        #region Métodos Públicos

        public IEnumerable<ConvocacaoMotoristaOV> CarregarConvocacoes(int codigoEmpresa, int codigousuario)
        {
            return _servico.CarregarConvocacoes(codigoEmpresa, codigousuario);
        }

        public ConfiguracaoConvocacao CarregarConfiguracaoConvocacao(int codigoEmpresa)
        {
            return _servico.CarregarConfiguracaoConvocacao(codigoEmpresa);
        }

        /// <summary>
        /// The OData options are forwarded untouched, and the result is not cached.
        /// </summary>
        public IEnumerable<ConfiguracaoConvocacao> CarregarConfiguracoesConvocacao(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarConfiguracoesConvocacao(queryOptions);
        }

        public GeralFiltroConvocacao CarregarConvocacoesFiltro(FiltroConvocacao filtro)
        {
            return _servico.CarregarConvocacoesFiltro(filtro);
        }

        public IEnumerable<ItemSelecionavel> CarregarTiposAlarmesMotorista(int codigoEmpresa)
        {
            return _servico.CarregarTiposAlarmesMotorista(codigoEmpresa);
        }

        public ConvocacaoMotoristaOV CarregarConvocacao(int codigoConvocacao, int codigoEmpresa)
        {
            return _servico.CarregarConvocacao(codigoConvocacao, codigoEmpresa);
        }

        public IEnumerable<AlarmesConvocacaoOV> CarregarAlarmesConvocacao(int codigoConvocacao)
        {
            return _servico.CarregarAlarmesConvocacao(codigoConvocacao);
        }

        /// <summary>
        /// The company list is kept in the cache: a miss, or an empty list, loads it from the
        /// wrapped service and stores it when it holds any company.
        /// </summary>
        public IEnumerable<Empresa> CarregarEmpresas()
        {
            var empresas = _cache.Carregar<List<Empresa>>(GerarChaveCache.GetKeyEmpresas());

            // An empty cached list counts as a miss, so it is reloaded.
            if (empresas == null || empresas.Count <= 0)
            {
                empresas = _servico.CarregarEmpresas()?.ToList();

                // An empty or null reply is not stored, so every call repeats the load until the
                // service returns at least one company. A null reply is returned as null.
                if (empresas != null && empresas.Count > 0)
                    _cache.Adicionar(GerarChaveCache.GetKeyEmpresas(), empresas);
            }

            return empresas;
        }

        public IEnumerable<AnexoConvocacao> CarregarAnexosConvocacao(int codigoConvocacao)
        {
            return _servico.CarregarAnexosConvocacao(codigoConvocacao);
        }

        #endregion

        public void Dispose()
        {
            // The wrapped service is disposed, but the cache is only dereferenced, not disposed.
            // Any later call to CarregarEmpresas throws NullReferenceException on the null cache.
            if (_servico != null)
                _servico.Dispose();

            if (_cache != null)
                _cache = null;
        }
    }
}
