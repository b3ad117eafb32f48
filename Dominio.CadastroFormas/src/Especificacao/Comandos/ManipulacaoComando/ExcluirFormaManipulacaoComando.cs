/*
 * Deletes a forma by marking it Apagado "T" rather than removing the row, and only when its status
 * is Edicao; for any other status a failure response is returned and nothing is written. The
 * change is committed inside a transaction from BeginTransaction. After that, the forma's code is
 * published to the cache-refresh queue, as the update handler does. Exceptions are logged and
 * passed back with their own message.
 */
using AutoMapper;
using Contexto.CadastroFormas.DB;
using Contexto.CadastroFormas.Entidades;
using Contexto.CadastroFormas.Tipos;
using Dominio.CadastroFormas.ObjetoValor;
using Dominio.CadastroFormas.ObjetoValor.Eventos;
using Dominio.CadastroFormas.Util;
using Dominio.Geral.Especificacoes;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Transactions;

namespace Dominio.CadastroFormas.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public class ExcluirFormaManipulacaoComando : IManipuladorComando<ExcluirFormaComando>, IDisposable
    {
        Produtor _produtor;
        private IContextoComandoDominio<ContextoCadastroFormas> _contextoAtual = null;

        public ExcluirFormaManipulacaoComando(IContextoComandoDominio<ContextoCadastroFormas> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(ExcluirFormaComando comando)
        {
            try
            {
                RepositorioComandoDominio<Forma, ContextoCadastroFormas> repositorio = new RepositorioComandoDominio<Forma, ContextoCadastroFormas>(_contextoAtual);
                // If CarregarPorCodigo returns null, reading StatusForma throws and the catch
                // returns that exception's message as the error.
                Forma entidade = repositorio.CarregarPorCodigo(comando.CodigoForma);
                var status = entidade.StatusForma;
                // GetHashCode on the enum gives its underlying integer, matching the stored int
                // status; formas in any other status cannot be deleted through this handler.
                if (status.Equals(StatusForma.Edicao.GetHashCode()))
                {
                    using (IContextoTransacao tran = BeginTransaction())
                    {
                        entidade.Apagado = "T";
                        repositorio.Atualizar(entidade);
                        // The repository commit runs before the transaction commit; if anything
                        // throws before tran.Commit, the using block disposes tran without it.
                        repositorio.Commit(true);
                        tran.Commit();
                    }

                    // Sent only after the using block ends, so the cache refresh follows the
                    // committed change; its bool result is ignored.
                    EnviarComandoAtualizarCacheForma(entidade.Codigo);
                    return new RespostaComando { Sucesso = true, Objeto = entidade, MensagemSucesso = "Ok" };
                }
                else
                {
                    return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar forma, forma com status: " + entidade.ToString() };
                }                
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                // Unlike the update handler, the raw exception message is handed back to the
                // caller.
                return new RespostaComando { Sucesso = false, MensagemErro = exception.Message };
            }
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            return new ContextoTransacao<ContextoCadastroFormas>(_contextoAtual, IsolationLevel.Serializable);
        }

        /// <summary>
        /// BeginTransaction não guarda a transação que abre: vale a transação ambiente do
        /// TransactionScope que ela cria, até o seu Dispose.
        /// </summary>
        public bool PossuiTransacaoAberta()
        {
            return Transaction.Current != null;
        }

        public void Dispose()
        {
            if (_contextoAtual != null)
                ((IDisposable)_contextoAtual).Dispose();

            if (_produtor != null)
                _produtor.Dispose();
        }

        public bool EnviarComandoAtualizarCacheForma(int codigoForma)
        {
            try
            {
                var pacoteAtualizarCache = AtualizarCacheForma.GetPacoteEvento(codigoForma);
                // Each call creates a new producer and keeps it in _produtor for Dispose.
                _produtor = Produtor.CreateInstance(TipoMQ.RotogramaImportarCacheFormas);
                _produtor.SendMessage(pacoteAtualizarCache.ToJson());

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }
    }
}
