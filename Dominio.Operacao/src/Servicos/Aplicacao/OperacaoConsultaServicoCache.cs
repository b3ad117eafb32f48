/*
 * Stores and reads per-line vehicle planning and the list of operation types in an injected cache.
 * Keys come from GerarChaveCache, so a write and a later read for the same line code, or for the
 * operations list, meet on the same entry. Reads are direct lookups and writes add under the
 * computed key.
 */
#region

using System;
using System.Collections.Generic;
using Contexto.Comum.Entidades;
using Contexto.Operacao.Entidades;
using Dominio.Comum.Especificacao;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using Operacoes = Contexto.Comum.Entidades.Operacoes;

#endregion

namespace Dominio.Operacao.Servicos.Aplicacao
{
    public partial class OperacaoConsultaServicoCache : IOperacaoConsultaServico, IDisposable
    {
        #region Variáveis

        private readonly ICache _cache;

        #endregion

        public OperacaoConsultaServicoCache(ICache cache)
        {
            // The cache is kept exactly as given, with no null check, so a null cache fails only
            // on first use.
            _cache = cache;
        }
        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose, this stops the finalizer from running Dispose(false)
            // again.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        ~OperacaoConsultaServicoCache()
        {
            Dispose(false);
        }

        #endregion

        #region PlanejamentoDE
        public PlanejamentoDE CarregarPlanejamentoPorCodigoLinha(int codigoLinha)
        {
            var chave = GerarChaveCache.ChavePlanejamentoVeiculos(codigoLinha);
            // Returns whatever the cache holds for that key; whether an entry exists is not
            // checked here.
            return _cache.Carregar<PlanejamentoDE>(chave);
        }

        public bool ManterPlanejamentoPorCodigoLinha(PlanejamentoDE objPlanejamentoDE, int codigoLinha)
        {
            try
            {
                var chave = GerarChaveCache.ChavePlanejamentoVeiculos(codigoLinha);
                _cache.Adicionar(chave, objPlanejamentoDE);
                return true;
            }
            catch (Exception error)
            {
                Logger.Error(error);
            }
            return false;
        }
        #endregion

        #region Operacoes
        /// <summary>
        /// Recupera os tipos de operações que foram cacheadas
        /// </summary>
        /// <returns>Classe operacoes</returns>
        public List<Operacoes> CarregarOperacoes()
        {
            return _cache.Carregar<List<Operacoes>>(GerarChaveCache.ChaveOperacoesEmCache());
        }

        /// <summary>
        /// Insere no cache os tipos das operações 
        /// </summary>
        /// <param name="lista">Operacoes</param>
        public void AdicionarOperacoes(List<Operacoes> lista)
        {
            // Unlike the planning write, exceptions here reach the caller.
            _cache.Adicionar(GerarChaveCache.ChaveOperacoesEmCache(), lista);
        }
        #endregion
    }
}
