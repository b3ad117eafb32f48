/*
 * Reparents a folder under a destination folder after walking up the destination's ancestor chain
 * to reject moves into the folder itself or into its own subtree. The walk reloads each parent by
 * code through the same repository and stops at a root (null parent) or at a code that loads
 * nothing. Rejected moves return a bare failure with no message; otherwise the new parent is saved
 * and success is returned, including when the source folder does not exist.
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
    /// <summary>
    /// Handles MoverPastaComando by reparenting a folder under the destination folder.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class MoverPastaManipulacaoComando : IManipuladorComando<MoverPastaComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;

        private object sync = new object();

        public MoverPastaManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(MoverPastaComando comando)
        {
            lock (sync)
            {
                RepositorioComandoDominio<PastaAutenticador, ContextoComum> PastaAutenticadors = new RepositorioComandoDominio<PastaAutenticador, ContextoComum>(_contextoAtual);

                PastaAutenticador pastaAutenticador = PastaAutenticadors.CarregarPorCodigo(comando.CodigoPastaOrigem);

                if (pastaAutenticador != null)
                {
                    // The destination must not be the folder itself or one of its descendants.
                    if (object.Equals(comando.CodigoPastaDestino, comando.CodigoPastaOrigem))
                        return new RespostaComando() { Sucesso = false };
                    PastaAutenticador ancestral = PastaAutenticadors.CarregarPorCodigo(comando.CodigoPastaDestino);
                    // Example: with folders 1 → 2 → 3 (3's parent is 2, 2's parent is 1), moving 1
                    // under 3 visits 3, then 2, then 1, matches the source and fails; moving 3
                    // under 1 visits only 1, which is not 3, and the loop ends at the root.
                    while (ancestral != null)
                    {
                        // Compares instances, not codes, so it depends on the repository returning
                        // the same tracked object for the source folder's code.
                        if (ancestral == pastaAutenticador)
                            return new RespostaComando() { Sucesso = false };
                        if (ancestral.CodigoPastaPai == null)
                            break;
                        ancestral = PastaAutenticadors.CarregarPorCodigo(ancestral.CodigoPastaPai.Value);
                    }
                    pastaAutenticador.CodigoPastaPai = comando.CodigoPastaDestino;
                    PastaAutenticadors.Atualizar(pastaAutenticador);
                }

                // A missing source folder still saves nothing and returns success.
                PastaAutenticadors.SaveChanges();
                return new RespostaComando()
                {
                    Sucesso = true,
                    MensagemSucesso = "Ok"
                };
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
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }
    }
}
