/*
 * Moves an item back to the home root by clearing its parent folder reference: for a folder it
 * nulls the folder's parent, otherwise it nulls the folder placement stored on the
 * user-application row found for the application and user. Each branch builds its own repository
 * over the context passed to the constructor and saves only when its target row was found. Any
 * exception is swallowed and turned into a generic failure response without logging, while a
 * missing target still counts as success. Dispose releases the shared context, after which the
 * handler cannot be used.
 */
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Dominio.Autenticador.Especificacao.Comandos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Linq;
using System.Transactions;

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
    /// <summary>
    /// Handles MoverAplicativoHomeComando by moving a folder or an application back to the home
    /// root.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class MoverAplicativoHomeManipulacaoComando : IManipuladorComando<MoverAplicativoHomeComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;

        private object sync = new object();

        public MoverAplicativoHomeManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(MoverAplicativoHomeComando comando)
        {
            lock (sync)
            {
                try
                {
                    // Type 2 means CodigoAplicativo holds a folder code; any other value treats it
                    // as an application code for the given user.
                    if (comando.TipoAplicativo == 2)
                    {
                        RepositorioComandoDominio<PastaAutenticador, ContextoComum> PastaAutenticadors = new RepositorioComandoDominio<PastaAutenticador, ContextoComum>(_contextoAtual);
                        // The folder is looked up by primary key only; CodigoUsuario is not read
                        // in this branch, so the folder is moved whoever requests it.
                        PastaAutenticador pastaAutenticador = PastaAutenticadors.CarregarPorCodigo(comando.CodigoAplicativo);
                        if (pastaAutenticador != null)
                        {
                            // A null parent places the folder at the root.
                            pastaAutenticador.CodigoPastaPai = null;
                            PastaAutenticadors.Atualizar(pastaAutenticador);
                            PastaAutenticadors.SaveChanges();
                        }
                    }
                    else
                    {
                        RepositorioComandoDominio<UsuarioAplicativos, ContextoComum> repUsuarioAplicativos = new RepositorioComandoDominio<UsuarioAplicativos, ContextoComum>(_contextoAtual);
                        // The specification receives both the application code and the user code,
                        // so the lookup targets one user's placement of the application.
                        var specAplicativo = AutenticadorEspecificacao.CarregarAplicativoPorCodigoEUsuario(comando.CodigoAplicativo, comando.CodigoUsuario);
                        // If the specification matches several rows, only the first one returned
                        // is moved.
                        UsuarioAplicativos usuarioAplicativos = repUsuarioAplicativos.CarregarPorEspecificacoes(specAplicativo).FirstOrDefault();
                        if (usuarioAplicativos != null)
                        {
                            // Only the per-user placement is cleared; the application itself is
                            // unchanged.
                            usuarioAplicativos.CodigoPastaAutenticador = null;

                            repUsuarioAplicativos.Atualizar(usuarioAplicativos);
                            // Saving inside the found branch means nothing is written when no row
                            // matched.
                            repUsuarioAplicativos.SaveChanges();
                        }
                    }
                    // A missing folder or application still returns success.
                    return new RespostaComando()
                    {
                        Sucesso = true,
                        MensagemSucesso = "Ok"
                    };
                }
                catch (Exception)
                {
                    // The exception detail is discarded here, so the caller only ever sees this
                    // fixed message.
                    return new RespostaComando()
                    {
                        Sucesso = false,
                        MensagemErro = "Erro ao atualizar."
                    };
                }
            }
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            throw new NotImplementedException();
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            // Disposes the context received in the constructor; the handler owns it from then on.
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }
    }
}
