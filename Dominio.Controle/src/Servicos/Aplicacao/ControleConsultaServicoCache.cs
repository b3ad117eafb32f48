/*
 * Keeps each user's list filter in the injected ICache. Of the shared query contract, only the
 * filter methods do work here; ControleConsultaServico builds this class and routes just those
 * three calls to it. CarregarFiltroCache reads the entry, LimparFiltro removes it, and
 * AplicarFiltro either stores a new filter or updates the item list of the one already stored. All
 * three compute the key with ChaveFiltroUsuarioCodigo from the user code, so they act on one
 * shared entry per user.
 */
namespace Dominio.Controle.Servicos.Aplicacao
{
    using System.Collections.Generic;

    using Contexto.Controle;
    using Contexto.Controle.Entidades.TabelasVerticais;

    using Contratos.Aplicacao;

    using Dominio.Controle.ObjetoValor.TabelasVerticais;

    using InfraEstrutura;
    using InfraEstrutura.Geral;
    
    using MetodosExtensao = InfraEstrutura.MetodosExtensao;


    using Especificacao = Dominio.Controle.Especificacao;
    using Dominio.Controle.ObjetoValor;
    using System;

    public class ControleConsultaServicoCache : IControleConsultaServico
    {
        /// <summary>
        /// Holds the per-user filter entries; it is not released by Dispose.
        /// </summary>
        private readonly ICache _cache;
        /// <summary>
        /// Kept only for Dispose; no method here sends a query through it.
        /// </summary>
        private readonly IClienteGenerico _cliente;

        /// <summary>
        /// Both dependencies are stored as given with no null checks, so a null cache fails on the
        /// first filter call.
        /// </summary>
        public ControleConsultaServicoCache(ICache cache, IClienteGenerico cliente)
        {
            _cache = cache;
            _cliente = cliente;
        }

        /// <summary>
        /// Releases only the client; the cache object is not disposed here.
        /// </summary>
        public void Dispose()
        {
            if (_cliente != null)
                _cliente.Dispose();
        }

        public IEnumerable<Contexto.Controle.Entidades.TebelasConfiguracao.ConfiguracaoApp> CarregarAplicacoes(int codigoEmpresa)
        {
            throw new NotImplementedException();
        }
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVertical> CarregarEntidades(int codigoEmpresa)
        {
            throw new NotImplementedException();
        }
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> CarregarCamposTabelaVertical(int codigoTabela)
        {
            throw new NotImplementedException();
        }
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> CarregarCamposConfigAppTabela(int codigoConfigAppTabela)
        {
            throw new NotImplementedException();
        }
        public Contexto.Controle.Entidades.TabelasVerticais.VinculacaoTabela CarregarVinculacaoTabela(int codigoVinculacaoTabela)
        {
            throw new NotImplementedException();
        }
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.VinculacaoTabela> CarregarVinculacoes(int codigoEmpresa)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> CarregarCamposTabelaVertical(List<int> codigoTabela)
        {
            throw new NotImplementedException();
        }
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.VinculacaoTabela> CarregarVinculacaoTabela(List<int> codigoVinculacaoTabela)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> CarregarCamposConfigAppVinculacao(int codigoConfigAppVinculacao)
        {
            throw new NotImplementedException();
        }
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> CarregarCamposConfigAppTabelaVertical(int codigoTabela, int codigoAplicacao)
        {
            throw new NotImplementedException();
        }
        public MensagensRapidas CarregarMensagensRapidas(int take, int skip, string typeOrder, bool orderAsc, int codigoEmpresa)
        {
            throw new NotImplementedException();
        }
        public Contexto.Controle.Entidades.AssistenteOpMensagens CarregarMensagemPorCodigo(int codigo)
        {
            throw new NotImplementedException();
        }
        public Dominio.Controle.ObjetoValor.Alertas CarregarAlertas(int take, int skip, string typeOrder, bool orderAsc, int codigoEmpresa)
        {
            throw new NotImplementedException();
        }
        public Dominio.Controle.ObjetoValor.Alerta CarregarAlertaPorCodigo(int codigo)
        {
            throw new NotImplementedException();
        }
        public Dominio.Controle.ObjetoValor.Configuracoes CarregarConfiguracoes(int codigoEmpresa)
        {
            throw new NotImplementedException();
        }
        public IEnumerable<Dominio.Controle.ObjetoValor.ItemCombobox> CarregarOperacoes(int codigoEmpresa, int? codigoOperacao)
        {
            throw new NotImplementedException();
        }
        public IEnumerable<Dominio.Controle.ObjetoValor.ItemCombobox> CarregarMacros(int codigoOperacao)
        {
            throw new NotImplementedException();
        }
        public IEnumerable<Dominio.Controle.ObjetoValor.TabelasVerticais.Aplicacoes> CarregarAplicacoesVerticais(int codigoEmpresa)
        {
            throw new NotImplementedException();
        }
        public IEnumerable<Dominio.Controle.ObjetoValor.ConfiguracaoAplicacaoVertical> CarregarConfigAplicacoes(int codigoEmpresa)
        {
            throw new NotImplementedException();
        }
        public int? CarregarCodigoAplicacao(int codigoEmpresa, Dominio.Controle.Enumeradores.MnemonicosAplicacoes app)
        {
            throw new NotImplementedException();
        }
        public Dominio.Controle.ObjetoValor.AplicacaoConfig CarregarConfiguracaoEdicao(int codigoConfiguracao)
        {
            throw new NotImplementedException();
        }
        public IEnumerable<HistoricoConfiguracao> CarregarHistorico(int codigoConfiguracao)
        {
            throw new NotImplementedException();
        }
        public Dominio.Controle.ObjetoValor.ListaMacros CarregarListaMacros(int codigoMacro)
        {
            throw new NotImplementedException();
        }

        public ObjetoFiltro CarregarFiltroCache(int codigoUsuario)
        {
            // The key depends only on the user code, so each user has one filter entry: read here,
            // removed by LimparFiltro and written by AplicarFiltro.
            var retorno = _cache.Carregar<Dominio.Controle.ObjetoValor.ObjetoFiltro>(Especificacao.GerarChaveCache.ChaveFiltroUsuarioCodigo(codigoUsuario));
            // Both paths return the cached value or null, so a missing entry reaches the caller as
            // null.
            if (retorno != null)
                return retorno;

            return null;
        }
        public bool LimparFiltro(int codigoUsuario)
        {
            // Removes the entry and reports true whether or not one existed, since nothing is
            // checked.
            _cache.RemoverCache(Especificacao.GerarChaveCache.ChaveFiltroUsuarioCodigo(codigoUsuario));
            return true;
        }
        public bool AplicarFiltro(ObjetoFiltro filtro, int codigoUsuario)
        {
            // Reads first so that a stored filter is updated instead of replaced.
            var objeto = _cache.Carregar<Dominio.Controle.ObjetoValor.ObjetoFiltro>(Especificacao.GerarChaveCache.ChaveFiltroUsuarioCodigo(codigoUsuario));
            if (objeto == null)
            {
                // The first call for a user stores the passed object whole, including Take,
                // TypeOrder and codigoLocal.
                _cache.Adicionar<Dominio.Controle.ObjetoValor.ObjetoFiltro>(Especificacao.GerarChaveCache.ChaveFiltroUsuarioCodigo(codigoUsuario), filtro);
            }
            else
            {
                // Later calls change only ItensFiltro on the loaded object and make no Adicionar
                // call, so that object keeps its first Take, TypeOrder and codigoLocal. For
                // example, if filter A is stored and AplicarFiltro(B) follows, the item list
                // becomes B's while A's Take remains. A null filter throws NullReferenceException
                // here.
                objeto.ItensFiltro = filtro.ItensFiltro;
            }

            // Returns true on both paths; failures surface only as exceptions, which
            // ControleConsultaServico turns into false.
            return true;
        }
    }
}
