/*
 * Wraps another implementation of the same query contract and, in every method, forwards the call
 * with identical arguments and returns the inner result unchanged. Callers therefore get exactly
 * the inner service's data, nulls and exceptions. It is built from that inner service and a cache
 * instance, both stored at construction without null checks. Disposing this wrapper disposes the
 * inner service, which makes the wrapper the owner of that service's lifetime, while the cache is
 * not disposed here. Because the wrapper exposes the same interface, it can stand in wherever the
 * inner service is expected.
 */
using System.Collections.Generic;
using Contexto.Controle.Entidades;
using Contexto.Controle.Entidades.TabelasVerticais;
using Dominio.Controle.Contratos.Dados;
using Dominio.Controle.Enumeradores;
using Dominio.Controle.ObjetoValor;
using Dominio.Controle.ObjetoValor.TabelasVerticais;
using InfraEstrutura.Geral;

namespace Dominio.Controle.Servicos.Dados
{
    public class ControleConsultaServicoDadosCache : IControleConsultaServicoDados
    {
        /// <summary>
        /// Receives every call; if null, the failure appears only at the first call or at Dispose,
        /// as a NullReferenceException.
        /// </summary>
        private readonly IControleConsultaServicoDados _servico;
        /// <summary>
        /// Assigned once in the constructor and never disposed by this class.
        /// </summary>
        private readonly ICache _cache;
        public ControleConsultaServicoDadosCache(IControleConsultaServicoDados servico, ICache cache)
        {
            _cache = cache;
            _servico = servico;
        }

        public void Dispose()
        {
            _servico.Dispose();
        }

        /// <summary>
        /// Sequences are returned as the inner service produced them; if it defers execution, that
        /// work runs when the caller enumerates.
        /// </summary>
        public IEnumerable<Contexto.Controle.Entidades.TebelasConfiguracao.ConfiguracaoApp> CarregarAplicacoes(int codigoEmpresa)
        {
            return _servico.CarregarAplicacoes(codigoEmpresa);
        }


        public IEnumerable<TabelaVertical> CarregarEntidades(int codigoEmpresa)
        {
            return _servico.CarregarEntidades(codigoEmpresa);
        }
        public IEnumerable<TabelaVerticalCampo> CarregarCamposTabelaVertical(int codigoTabela)
        {
            return _servico.CarregarCamposTabelaVertical(codigoTabela);
        }
        public IEnumerable<TabelaVerticalCampo> CarregarCamposConfigAppTabela(int codigoConfigAppTabela)
        {
            return _servico.CarregarCamposConfigAppTabela(codigoConfigAppTabela);
        }
        public VinculacaoTabela CarregarVinculacaoTabela(int codigoVinculacaoTabela)
        {
            return _servico.CarregarVinculacaoTabela(codigoVinculacaoTabela);
        }
        public IEnumerable<VinculacaoTabela> CarregarVinculacoes(int codigoEmpresa)
        {
            return _servico.CarregarVinculacoes(codigoEmpresa);
        }
        /// <summary>
        /// Batch overload of the single-table version; the list is passed on without copying or
        /// deduplication, so duplicates or an empty list reach the inner service unchanged.
        /// </summary>
        public IEnumerable<TabelaVerticalCampo> CarregarCamposTabelaVertical(List<int> codigoTabela)
        {
            return _servico.CarregarCamposTabelaVertical(codigoTabela);
        }
        /// <summary>
        /// The list form returns a sequence, while the single-code overload returns one
        /// VinculacaoTabela.
        /// </summary>
        public IEnumerable<VinculacaoTabela> CarregarVinculacaoTabela(List<int> codigoVinculacaoTabela)
        {
            return _servico.CarregarVinculacaoTabela(codigoVinculacaoTabela);
        }
        public IEnumerable<TabelaVerticalCampo> CarregarCamposConfigAppVinculacao(int codigoConfigAppVinculacao)
        {
            return _servico.CarregarCamposConfigAppVinculacao(codigoConfigAppVinculacao);
        }
        /// <summary>
        /// Both parameters are int, so swapping table and application codes would still compile;
        /// the order must stay table first, then application.
        /// </summary>
        public IEnumerable<TabelaVerticalCampo> CarregarCamposConfigAppTabelaVertical(int codigoTabela, int codigoAplicacao)
        {
            return _servico.CarregarCamposConfigAppTabelaVertical(codigoTabela, codigoAplicacao);

        }
        /// <summary>
        /// The paging and sorting values are forwarded in the same order; take and skip are both
        /// int, so a swapped call compiles silently, and the same holds for CarregarAlertas.
        /// </summary>
        public MensagensRapidas CarregarMensagensRapidas(int take, int skip, string typeOrder, bool orderAsc, int codigoEmpresa)
        {
            return _servico.CarregarMensagensRapidas(take, skip, typeOrder, orderAsc, codigoEmpresa);
        }

        public Alertas CarregarAlertas(int take, int skip, string typeOrder, bool orderAsc, int codigoEmpresa)
        {
            return _servico.CarregarAlertas(take, skip, typeOrder, orderAsc, codigoEmpresa);
        }

        public AssistenteOpMensagens CarregarMensagemPorCodigo(int codigo)
        {
            return _servico.CarregarMensagemPorCodigo(codigo);
        }

        public Dominio.Controle.ObjetoValor.Alerta CarregarAlertaPorCodigo(int codigo)
        {
            return _servico.CarregarAlertaPorCodigo(codigo);
        }
        public Configuracoes CarregarConfiguracoes(int codigoEmpresa)
        {
            return _servico.CarregarConfiguracoes(codigoEmpresa);
        }

        /// <summary>
        /// A null operation code is passed through as null; what it means is decided by the inner
        /// service.
        /// </summary>
        public IEnumerable<ItemCombobox> CarregarOperacoes(int codigoEmpresa, int? codigoOperacao)
        {
            return _servico.CarregarOperacoes(codigoEmpresa, codigoOperacao);
        }

        public IEnumerable<ItemCombobox> CarregarMacros(int codigoOperacao)
        {
            return _servico.CarregarMacros(codigoOperacao);
        }

        public IEnumerable<Aplicacoes> CarregarAplicacoesVerticais(int codigoEmpresa)
        {
            return _servico.CarregarAplicacoesVerticais(codigoEmpresa);
        }

        public IEnumerable<ConfiguracaoAplicacaoVertical> CarregarConfigAplicacoes(int codigoEmpresa)
        {
            return _servico.CarregarConfigAplicacoes(codigoEmpresa);
        }

        /// <summary>
        /// A null from the inner service comes back as null, so callers must handle a missing
        /// application code.
        /// </summary>
        public int? CarregarCodigoAplicacao(int codigoEmpresa, MnemonicosAplicacoes app)
        {
            return _servico.CarregarCodigoAplicacao(codigoEmpresa, app);
        }

        public AplicacaoConfig CarregarConfiguracaoEdicao(int codigoConfiguracao)
        {
            return _servico.CarregarConfiguracaoEdicao(codigoConfiguracao);
        }

        public IEnumerable<HistoricoConfiguracao> CarregarHistorico(int codigoConfiguracao)
        {
            return _servico.CarregarHistorico(codigoConfiguracao);
        }

        public ListaMacros CarregarListaMacros(int codigoMacro)
        {
            return _servico.CarregarListaMacros(codigoMacro);
        }
    }
}
