/*
 * Sets the Sumarizado flag on a batch of EventoLogin records and commits them together, returning
 * a RespostaComando built from XML resource messages that use the same keys as the handler for
 * EventoLoginSumarizado. Each item in the command list is loaded by code, changed and marked
 * updated before a single SaveChanges call. Failures are logged and reported through Sucesso false
 * instead of propagating. BeginTransaction stores the transaction it creates,
 * PossuiTransacaoAberta reports whether one was ever opened, and Dispose disposes the context
 * passed in.
 */
using System;
using System.Linq;
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using Dominio.Autenticador.Enumeradores;
using Dominio.Autenticador.Especificacao.Comandos;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Utils;
using System.Transactions;

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
    /// <summary>
    /// Comando para salvar o evento de login
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class AlterarEventosLoginSumarizadosManipuladorComando : IManipuladorComando<AlterarEventosLoginSumarizadosComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contexto;
        /// <summary>
        /// Assigned only by BeginTransaction and never cleared here, so PossuiTransacaoAberta stays
        /// true after the first call.
        /// </summary>
        private IContextoTransacao _transacao = null;
        private object sync = new object();

        public AlterarEventosLoginSumarizadosManipuladorComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Executa o comando
        /// </summary>
        /// <param name="comandos">Dados</param>
        /// <returns>Objeto de resposta</returns>
        public object Executar(AlterarEventosLoginSumarizadosComando comandos)
        {
            // Locks on a per-instance object, so two threads sharing this handler run one batch at
            // a time.
            lock (sync)
            {
                try
                {
                    var repositorioComando = new RepositorioComandoDominio<EventoLogin, ContextoComum>(_contexto);

                    if (comandos != null && comandos.Comandos != null && comandos.Comandos.Any())
                    {
                        // Items are processed in list order; an exception on the third item, say,
                        // leaves the first two changed in the context but not saved by this call.
                        comandos.Comandos.ForEach(delegate(AlterarEventoLoginSumarizadoComando c)
                                                  {
                                                      var eventoLogin = repositorioComando.CarregarPorCodigo(c.Codigo);
                                                      eventoLogin.Sumarizado = c.Sumarizado;
                                                      repositorioComando.Atualizar(eventoLogin);
                                                  });
                    }

                    // Runs even when there were no items, so an empty batch still returns success.
                    repositorioComando.SaveChanges();

                    return new RespostaComando
                               {
                                   MensagemSucesso = XMLResourceReader.ReadXML(EMensagensRetornoEventosLogin.EventoLoginSumarizadoAlterarSucesso),
                                   Sucesso = true
                               };
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);

                    return new RespostaComando
                               {
                                   Sucesso = false,
                                   MensagemErro = XMLResourceReader.ReadXML(EMensagensRetornoEventosLogin.EventoLoginSumarizadoAlterarFalha)
                               };
                }

            }
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            _transacao = new ContextoTransacao<ContextoComum>(_contexto, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        public void Dispose()
        {
            if (_contexto != null)
                _contexto.Dispose();
        }
    }
}
