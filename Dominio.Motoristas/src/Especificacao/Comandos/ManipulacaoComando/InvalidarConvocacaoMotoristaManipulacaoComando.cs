/*
 * Handles the invalidate command for a driver summons: it loads the summons by primary key, copies
 * the closing details from the command, stamps the close time, marks it invalid and finished,
 * saves, and returns the entity in a successful response. The handler holds the injected context
 * and any transaction begun over it, and Dispose releases both. Unlike the delete handler, nothing
 * here catches exceptions, so a failure while loading or saving reaches the caller.
 */
using Contexto.Motoristas.DB;
using Contexto.Motoristas.Entidades;
using Dominio.Motoristas.Enumeradores;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Transactions;

namespace Dominio.Motoristas.Especificacao.Comandos.ManipulacaoComando
{

    [ActiveClassUnityCommandHandler]
    public class InvalidarConvocacaoMotoristaManipulacaoComando : IManipuladorComando<InvalidarConvocacaoMotoristaComando>, IDisposable
    {
        #region Propriedades em memória

        IContextoComandoDominio<ContextoMotoristas> _contextoAtual = null;
        IContextoTransacao _transacao = null;
        object sync = new object();

        #endregion

        #region Contrutores e Destrutores, Métodos Públicos
        public InvalidarConvocacaoMotoristaManipulacaoComando(IContextoComandoDominio<ContextoMotoristas> contexto)
        {
            _contextoAtual = contexto;
        }
        /// <summary>
        /// Marks the summons as both invalid and finished. Either flag alone takes it out of the
        /// active query, which filters on Status "V" and Finalizado "F".
        /// </summary>
        public object Executar(InvalidarConvocacaoMotoristaComando comando)
        {
            // The lock belongs to this instance, so it only serialises calls that share this
            // handler and its context.
            lock (sync)
            {
                RepositorioComandoDominio<ConvocacaoMotorista, ContextoMotoristas> repositorioInvalidarConvocacaoMotorista = new RepositorioComandoDominio<ConvocacaoMotorista, ContextoMotoristas>(_contextoAtual);

                // Loads by primary key without the alarm links, so the returned entity does not
                // carry them, unlike the finalize handler.
                var convocacao = repositorioInvalidarConvocacaoMotorista.CarregarPorCodigo(comando.CodigoConvocacao);

                convocacao.DataComparecimento = comando.DataComparecimento;
                convocacao.Observacao = comando.Observacao;
                convocacao.ProvidenciaTomada = comando.ProvidenciaTomada;
                // The closing time comes from the server's local clock.
                convocacao.DataFechamento = DateTime.Now;
                // Both values are stored as the text from each enum's Descricao, which is what the
                // active-summons criterion compares against.
                convocacao.Status = StatusConvocacao.Invalida.Descricao();
                convocacao.Finalizado = ConvocacaoFinalizada.Sim.Descricao();
                convocacao.TempoFechamentoConvocacao = comando.TempoFechamentoConvocacao;

                repositorioInvalidarConvocacaoMotorista.Atualizar(convocacao);
                // The successful response below is only reached if this save does not throw.
                repositorioInvalidarConvocacaoMotorista.SaveChanges();

                return new RespostaComando()
                {
                    Objeto = convocacao,
                    Sucesso = true
                };
            }
        }

        /// <summary>
        /// Each call stores a new transaction over the same context in _transacao, which
        /// PossuiTransacaoAberta and Dispose then read; the default isolation is ReadUncommitted.
        /// </summary>
        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            _transacao = new ContextoTransacaoDominio<ContextoMotoristas>(_contextoAtual, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            // True once BeginTransaction has run on this instance, since _transacao is assigned
            // only there.
            return _transacao != null;
        }

        /// <summary>
        /// The transaction is disposed before the context it was built on.
        /// </summary>
        public void Dispose()
        {
            if (_transacao != null)
                _transacao.Dispose();

            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }

        #endregion
    }

}
