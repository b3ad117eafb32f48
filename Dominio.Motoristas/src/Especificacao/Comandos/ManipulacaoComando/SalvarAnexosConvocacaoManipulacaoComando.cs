/*
 * Handles the command that stores new attachments for convocações. Executar adds each
 * AnexoConvocacao from the command to a repository over the injected context and commits them with
 * one SaveChanges. Any exception is logged and returned as a RespostaComando with Sucesso false
 * and the exception message. BeginTransaction, PossuiTransacaoAberta and Dispose work as in the
 * other handlers, and Dispose releases both the transaction and the context.
 */
using Contexto.Motoristas.Entidades;
using Dominio.Motoristas.Enumeradores;
using Dominio.Motoristas.Log;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;

namespace Dominio.Motoristas.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public class SalvarAnexosConvocacaoManipulacaoComando : IManipuladorComando<SalvarAnexosConvocacaoComando>, IDisposable
    {
        private object sync = new object();
        private IContextoComandoDominio<Contexto.Motoristas.DB.ContextoMotoristas> _contextoAtual = null;
        private IContextoTransacao _transacao = null;
        private ILogMotorista _logMotorista = null;

        #region Construtores

        public SalvarAnexosConvocacaoManipulacaoComando(IContextoComandoDominio<Contexto.Motoristas.DB.ContextoMotoristas> contexto,
            ILogMotorista logMotorista)
        {
            _contextoAtual = contexto;
            _logMotorista = logMotorista;
        }

        #endregion Construtores

        #region Métodos Públicos

        public object Executar(SalvarAnexosConvocacaoComando comando)
        {
            try
            {
                var repAnexosConvocacao = new RepositorioComandoDominio<AnexoConvocacao, Contexto.Motoristas.DB.ContextoMotoristas>(_contextoAtual);

                lock (sync)
                {
                    // Entities are added as received, with no checks here. An empty Anexos list
                    // adds nothing, and a null one throws into the catch.
                    foreach (var item in comando.Anexos)
                    {
                        repAnexosConvocacao.Adicionar(item);
                    }
                }

                // The commit comes once, after every addition, so an exception during the loop
                // skips the commit for the whole batch.
                repAnexosConvocacao.SaveChanges();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando
                {
                    Sucesso = false,
                    MensagemErro = ex.Message
                };
            }

            return new RespostaComando
            {
                MensagemSucesso = "Ok",
                Sucesso = true,
            };
        }

        public IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            _transacao = new ContextoTransacaoDominio<Contexto.Motoristas.DB.ContextoMotoristas>(_contextoAtual, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        public void Dispose()
        {
            if (_transacao != null)
                _transacao.Dispose();

            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }

        #endregion Métodos Públicos
    }
}
