/*
 * Creates a user URL record for the command's company and user codes, gives it a newly generated
 * GUID, saves it, and returns the GUID string in Objeto. A null insert result or any exception
 * yields Sucesso false with an empty Objeto. Only the exception path fills MensagemErro. The
 * repository and the save both use the injected context.
 */
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Dominio.Autenticador.Especificacao.Comandos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Transactions;

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public class GerarGuidUsuarioManipulacaoComando : IManipuladorComando<GerarGuidUsuarioComando>, IDisposable
    {
        /// <summary>
        /// Shared context; the repository adds to it and SaveChanges is called on it directly.
        /// </summary>
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;

        private object sync = new object();

        public GerarGuidUsuarioManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(GerarGuidUsuarioComando comando)
        {
            // Serialises Executar calls on this handler instance.
            lock (sync)
            {
                try
                {
                    RepositorioComandoDominio<UsuarioUrl, ContextoComum> UsuarioUrls = new RepositorioComandoDominio<UsuarioUrl, ContextoComum>(_contextoAtual);

                    UsuarioUrl usuarioUrl = new UsuarioUrl();
                    usuarioUrl.CodigoEmpresa = comando.CodigoEmpresa;
                    usuarioUrl.CodigoUsuario = comando.CodigoUsuario;
                    // Guid.ToString() gives the 36-character hyphenated form, so the stored value
                    // is 38 characters, shaped "{xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}".
                    usuarioUrl.GUID = "{" + Guid.NewGuid().ToString() + "}";

                    var result = UsuarioUrls.Adicionar(usuarioUrl);

                    // Saves through the context rather than the repository; both share the same
                    // context, so the added record is included.
                    _contextoAtual.SaveChanges();

                    // A null result gives Sucesso false with no message, unlike the exception path
                    // below.
                    if (result != null)
                        return new RespostaComando()
                        {
                            Sucesso = true,
                            Objeto = result.GUID
                        };
                    else
                        return new RespostaComando()
                        {
                            Sucesso = false,
                            Objeto = string.Empty
                        };
                }
                catch (Exception e)
                {
                    // The error is logged and its message is passed back in MensagemErro.
                    Logger.Error(e);
                    return new RespostaComando()
                    {
                        Sucesso = false,
                        Objeto = string.Empty,
                        MensagemErro = e.Message
                    };
                }
            }
        }

        public void Dispose()
        {
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            throw new NotImplementedException();
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }
    }
}
