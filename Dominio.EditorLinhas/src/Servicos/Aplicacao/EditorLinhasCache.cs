/*
 * Keeps the Gestão de Linhas terminal list in the shared ICache under one fixed key from
 * GerarChaveCache. Saving removes the old entry first and then adds the new list. Reading loads
 * the list back as an IEnumerable under the same key.
 */
#region Imports

using System;
using System.Collections.Generic;
using Dominio.EditorLinhas.Contratos.Aplicacao;
using Dominio.EditorLinhas.Enumeradores;
using Dominio.EditorLinhas.ObjetoValor;
using InfraEstrutura.Geral;

#endregion

namespace Dominio.EditorLinhas.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class EditorLinhasCache : IEditorLinhasCache, IDisposable
    {
        private readonly ICache _cache;

        public EditorLinhasCache(ICache cache)
        {
            _cache = cache;
        }

        #region Gestão de Linhas

        /// <summary>
        /// Because the entry is removed before it is added, a save replaces the cached list. The
        /// list is stored as a List and read back as an IEnumerable of the same element type.
        /// </summary>
        public void SalvarTerminaisCache(List<TerminalCoordenadaOV> terminais)
        {
            _cache.RemoverCache(GerarChaveCache.GetKeyCacheTermaisGestaoLinhas());
            _cache.Adicionar(GerarChaveCache.GetKeyCacheTermaisGestaoLinhas(), terminais);
        }

        public IEnumerable<TerminalCoordenadaOV> RecuperarTerminaisCache()
        {
            return _cache.Carregar<IEnumerable<TerminalCoordenadaOV>>(GerarChaveCache.GetKeyCacheTermaisGestaoLinhas());
        }

        #endregion

        public void Dispose()
        {
        }
    }
}
