/*
 * Implements the route editor command contract and keeps each user's grid filter in the injected
 * cache. AplicarFiltro and LimparFiltro both build the entry key from the user code with
 * GerarChaveCache.ChaveFiltroUsuarioCodigo, so each user code maps to its own cached filter
 * object.
 */
using System;
using System.Collections.Generic;
using Dominio.Comum.Especificacao;
using Dominio.EditorRotas.Contratos.Aplicacao;
using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;

namespace Dominio.EditorRotas.Servicos.Aplicacao
{
    public class EditorRotasComandoServicoCache : IEditorRotasComandoServico
    {

        /// <summary>
        /// The cache behind the per-user filter entries; it is set once by the constructor and
        /// cleared only by Dispose.
        /// </summary>
        private ICache _cache;

        public EditorRotasComandoServicoCache(ICache cache)
        {
            _cache = cache;

        }

        public RespostaComando SalvarSetorRota(RotaSetor setorRota)
        {
            throw new NotImplementedException();
        }

        public RespostaComando CriarRotaCompleta(RotaSetor setorRota)
        {
            throw new NotImplementedException();
        }

        public RespostaComando ExcluirSetorRota(int codigoSetorRota, bool rotasTemp)
        {
            throw new NotImplementedException();
        }

        public RespostaComando AtivarSetorRota(int codigoRota, bool rotaTemp, DateTime? dataAgendamento, int codigoEmpresa, int codigoUsuario)
        {
            throw new NotImplementedException();
        }

        public RespostaComando SalvarConfiguracoes(Configuracoes config)
        {
            throw new NotImplementedException();
        }

        public RespostaComando RenomearRota(RotaSetor rota)
        {
            throw new NotImplementedException();
        }

        public RespostaComando DuplicarRota(RotaDuplicacao rota)
        {
            throw new NotImplementedException();
        }

        public RespostaComando SalvarEtapa1(IEnumerable<PontosTrecho> pontos, int codigoRota, string estado)
        {
            throw new NotImplementedException();
        }

        public RespostaComando SalvarInconformidades(IEnumerable<InconformidadesTrechos> InconformidadesTrechos, bool temp)
        {
            throw new NotImplementedException();
        }

        public RespostaComando ClonarRota(int codigoRota)
        {
            throw new NotImplementedException();
        }

        public RespostaComando AvancarEtapa(int codigo)
        {
            throw new NotImplementedException();
        }

        public RespostaComando SalvarPacmans(int codigoRota, bool rotaTemp, List<PacmansMapa> pacmans)
        {
            throw new NotImplementedException();
        }

        public RespostaComando SalvarSetorRotaHorario(int codigoRota, List<RotaHorarios> rotaHorarios, bool rotaTemp)
        {
            throw new NotImplementedException();
        }

        public RespostaComando AlterarRotaMobile(int codigoRota, bool ativo, int codigoEmpresa)
        {
            throw new NotImplementedException();
        }

        public RespostaComando SalvarAgendaRota(AgendaRota agenda)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// If the user has no cached filter yet, the given filter object itself is stored.
        /// Otherwise only ItensFiltro is copied onto the cached object, so its other properties
        /// keep their earlier values. For example, user 7 applies filter A and then filter B: the
        /// entry for user 7 stays A, now holding B's items.
        /// </summary>
        public bool AplicarFiltro(ObjetoFiltro filtro, int codigoUsuario)
        {
            var objetoFiltro = _cache.Carregar<ObjetoFiltro>(GerarChaveCache.ChaveFiltroUsuarioCodigo(codigoUsuario));
            if (objetoFiltro == null)
                _cache.Adicionar(GerarChaveCache.ChaveFiltroUsuarioCodigo(codigoUsuario), filtro);
            else
                objetoFiltro.ItensFiltro = filtro.ItensFiltro;
            // The result is true on both branches, so it carries no success or failure
            // information.
            return true;
        }

        /// <summary>
        /// Removes the user's filter entry, so the next AplicarFiltro for that user stores a fresh
        /// object rather than merging into the old one.
        /// </summary>
        public bool LimparFiltro(int codigoUsuario)
        {
            _cache.RemoverCache(GerarChaveCache.ChaveFiltroUsuarioCodigo(codigoUsuario));
            return true;
        }

        /// <summary>
        /// Only drops this instance's reference to the cache. No method is called on the cache, so
        /// its entries and lifetime remain with whoever supplied it.
        /// </summary>
        public void Dispose()
        {
            if (_cache != null)
                _cache = null;
        }
    }
}
