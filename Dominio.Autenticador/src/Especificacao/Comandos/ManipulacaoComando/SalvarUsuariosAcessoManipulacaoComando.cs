/*
 * Stores a batch of user login/logout access records. Executar runs under a lock and builds a
 * repository over the injected context. It adds one UsuarioAcesso per incoming item whose
 * CodigoUsuario is not 0, then saves once. The response messages come from XMLResourceReader,
 * keyed by EMensagensRetornoEventosLogin values. Any exception is logged and turned into a failure
 * response. BeginTransaction stores the transaction it creates in _transacao, which is what
 * PossuiTransacaoAberta reports; Executar itself does not open one.
 */
using System;
using System.Linq;
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Dominio.Autenticador.Enumeradores;
using InfraEstrutura;
using InfraEstrutura.Geral;
using System.Transactions;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Utils;

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public class SalvarUsuariosAcessoManipulacaoComando :
        IManipuladorComando<SalvarUsuariosAcessoComando>
    {
        private IContextoComandoDominio<ContextoComum> _contexto;
        private IContextoTransacao _transacao = null;
        /// <summary>
        /// Makes calls to Executar on the same instance run one at a time over the shared context.
        /// </summary>
        private object sync = new object();

        public SalvarUsuariosAcessoManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(SalvarUsuariosAcessoComando comando)
        {
            lock (sync)
            {
                try
                {
                    var repositorio = new RepositorioComandoDominio<UsuarioAcesso, ContextoComum>(_contexto);

                    /*Operações de transição de log*/
                    if (comando != null && comando.Comandos != null && comando.Comandos.Any())
                    {
                        // A null or empty batch skips this block entirely.
                        comando.Comandos.ForEach(c =>
                        {
                            /* 
                               Indica que desenvolvedores com CodigoUsuario = 0 não seja mineirado
                             */
                            if (c.CodigoUsuario != 0)
                            {
                                // Copies each item field by field, including its Codigo and
                                // Minerado flag.
                                var usuarioAcesso = new UsuarioAcesso
                                {
                                    Codigo = c.Codigo,
                                    CodigoUsuario = c.CodigoUsuario,
                                    DataHoraLogin = c.DataHoraLogin,
                                    DataHoraLogout = c.DataHoraLogout,
                                    Minerado = c.Minerado,
                                    OrigemEventoLogin = c.OrigemEventoLogin
                                };
                                repositorio.Adicionar(usuarioAcesso);
                            }
                        });
                    }

                    // Runs even when the batch was null, empty or fully skipped, so those calls
                    // still return success.
                    repositorio.SaveChanges();
                    return new RespostaComando { MensagemSucesso = XMLResourceReader.ReadXML(EMensagensRetornoEventosLogin.UsuarioAcessoSalvarSucesso), Sucesso = true };
                }
                catch (Exception e)
                {
                    // Every exception type ends here, so callers see only the failure message from
                    // the resource file.
                    Logger.Error(e);
                    return new RespostaComando { Sucesso = false, MensagemErro = XMLResourceReader.ReadXML(EMensagensRetornoEventosLogin.UsuarioAcessoSalvarFalha) };
                }
            }
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            // Records the new transaction so PossuiTransacaoAberta reports true afterwards.
            _transacao = new ContextoTransacao<ContextoComum>(_contexto, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        /// <summary>
        /// Only the context is disposed; a transaction returned by BeginTransaction is left to its
        /// holder.
        /// </summary>
        public void Dispose()
        {
            if (_contexto != null)
                _contexto.Dispose();
        }
    }
}
