/*
 * Deletes every attachment record matched by the command's code and reports the outcome as a
 * RespostaComando instead of throwing. The injected context backs each repository built in
 * Executar and any transaction from BeginTransaction, and the handler owns both: Dispose releases
 * the transaction first and then the context. Any exception while loading, removing or saving is
 * logged and turned into an unsuccessful response carrying the exception message; otherwise the
 * response says Ok.
 */
using Contexto.Motoristas.DB;
using Contexto.Motoristas.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Transactions;

namespace Dominio.Motoristas.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public class DeletaAnexoConvocacaoManipulacaoComando : IManipuladorComando<DeletaAnexoConvocacaoComando>, IDisposable
    {

        #region Propriedades em memória

        IContextoComandoDominio<ContextoMotoristas> _contextoAtual = null;
        IContextoTransacao _transacao = null;
        Dominio.Motoristas.Log.ILogMotorista _logMotorista = null;
        object sync = new object();

        #endregion

        #region Construtores e Destrutores
        public DeletaAnexoConvocacaoManipulacaoComando(IContextoComandoDominio<ContextoMotoristas> contexto, Dominio.Motoristas.Log.ILogMotorista logMotorista)
        {
            _contextoAtual = contexto;
            _logMotorista = logMotorista;
        }

        #endregion

        #region Métodos Públicos

        public object Executar(DeletaAnexoConvocacaoComando comando)
        {
            try
            {
                RepositorioComandoDominio<AnexoConvocacao, ContextoMotoristas> repositorio = new RepositorioComandoDominio<AnexoConvocacao, ContextoMotoristas>(_contextoAtual);
                var especificacao = EspecificacaoConvocacaoMotorista.CarregarAnexosPorCodigo(comando.Codigo);
                var entidades = repositorio.CarregarPorEspecificacoes(especificacao);
                // The lock is per instance, so it only keeps concurrent calls on this same handler
                // from interleaving their removals.
                lock (sync)
                {
                    foreach (var entidade in entidades)
                        repositorio.Remover(entidade);
                }
                // One save follows all the removals; when no rows match, the loop does nothing and
                // the response still reports success.
                repositorio.SaveChanges();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando()
                {
                    Sucesso = false,
                    MensagemErro = ex.Message
                };
            }

            return new RespostaComando()
            {
                MensagemSucesso = "Ok",
                Sucesso = true
            };
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            _transacao = new ContextoTransacaoDominio<ContextoMotoristas>(_contextoAtual, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            // True once BeginTransaction has run; the field is never cleared, so it stays true
            // after that transaction ends.
            return _transacao != null;
        }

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
