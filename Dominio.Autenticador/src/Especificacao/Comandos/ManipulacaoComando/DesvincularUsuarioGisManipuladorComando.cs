/*
 * Deletes a user link record found by code and returns a success or error response instead of
 * throwing. If the deleted link was the active one ("T"), another link of the same authenticator
 * user is marked "T" first. A single SaveChanges then stores the promotion and the removal
 * together. Any exception is logged and its message is returned with Sucesso false.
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
    [ActiveClassUnityCommandHandler]
    public class DesvincularUsuarioGisManipuladorComando : IManipuladorComando<DesvincularUsuarioGisComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;

        private object sync = new object();

        public DesvincularUsuarioGisManipuladorComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(DesvincularUsuarioGisComando comando)
        {
            lock (sync)
            {
                try
                {
                    RepositorioComandoDominio<VinculoUsuarios, ContextoComum> repositorio = new RepositorioComandoDominio<VinculoUsuarios, ContextoComum>(_contextoAtual);

                    // A null comando.Vinculo throws here, inside the try, so the caller gets the
                    // catch's error response.
                    VinculoUsuarios vinculo = repositorio.CarregarPorCodigo(comando.Vinculo.Codigo);                    

                    if (vinculo != null)
                    {
                        // Only an active link needs a replacement; removing an inactive one leaves
                        // the other links untouched.
                        if (vinculo.Ativo == "T")
                        {
                            // This list includes the link being removed, which is why the checks
                            // below filter on Codigo.
                            var vinculos = repositorio.CarregarPorEspecificacoes(AutenticadorEspecificacao.CarregarVinculoUsuario(vinculo.CodigoUsuarioAutenticador)).ToList();
                            if (vinculos.Any(x => x.Codigo != vinculo.Codigo))
                            {
                                // Takes the first other link in repository order. Example: links 1
                                // (active), 2 and 3, removing 1, makes link 2 active. The Any
                                // check above uses the same predicate, so this is never null.
                                var novoPadrao = vinculos.FirstOrDefault(x => x.Codigo != vinculo.Codigo);
                                novoPadrao.Ativo = "T";
                                repositorio.Atualizar(novoPadrao);
                            }
                        }

                        // The removal and the promotion are pending in the same repository until
                        // the SaveChanges below stores both.
                        repositorio.Remover(vinculo);
                        repositorio.SaveChanges();

                        return new RespostaComando()
                        {
                            MensagemSucesso = "Vínculo removido com sucesso!",
                            Sucesso = true
                        };
                    }
                    else
                        return new RespostaComando()
                        {
                            MensagemErro = "Vínculo não encontrado!",
                            Sucesso = false
                        };
                }
                catch (Exception exc)
                {
                    // The exception text is returned to the caller as MensagemErro.
                    Logger.Error(exc);
                    return new RespostaComando()
                    {
                        MensagemErro = exc.Message,
                        Sucesso = false
                    };
                }
            }
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            // Releases the injected context; the handler can't run commands afterwards.
            _contextoAtual?.Dispose();
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }
    }
}
