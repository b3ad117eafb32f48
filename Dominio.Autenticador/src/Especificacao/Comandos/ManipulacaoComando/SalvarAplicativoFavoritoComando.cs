/*
 * Updates one user's favorite flag for an application. Executar loads the UsuarioAplicativos link
 * for the command's application and user, adjusts its folder and home visibility according to the
 * flag, and saves. A missing link leaves everything untouched but still reports success. Entity
 * Framework validation failures are caught, logged and returned as a failure response; any other
 * exception reaches the caller.
 */
using System;
using System.Data.Entity.Validation;
using System.Linq;
using System.Transactions;
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
	[ActiveClassUnityCommandHandler]
    public class SalvarAplicativoFavoritoComando : IManipuladorComando<AplicativoFavoritoComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;
        private IContextoTransacao _transacao = null;
        private object sync = new object();

        public SalvarAplicativoFavoritoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(AplicativoFavoritoComando comando)
        {
            lock (sync)
            {
                try
                {
                    var repositorio = new RepositorioComandoDominio<UsuarioAplicativos, ContextoComum>(_contextoAtual);
                    var espAplicativo = AutenticadorEspecificacao.CarregarAplicativoPorCodigoEUsuario(comando.CodigoAplicativo, comando.CodigoUsuario);

                    // AplicativoDalnolia is named alongside the specification, and the checks
                    // below read AplicativoExistente.AplicativoDalnolia, so that related entity
                    // must be present on the loaded link. Only the first match is used.
                    var AplicativoExistente = repositorio.CarregarPorEspecificacoes(espAplicativo, t => t.AplicativoDalnolia)
                                                         .FirstOrDefault();

                    if (AplicativoExistente != null)
                    {
                        //Caso o aplicativo nao esteja mais como favorito ele é retirado da pasta
                        if (comando.Favorito == "F" && AplicativoExistente.CodigoPastaAutenticador != null)
                            AplicativoExistente.CodigoPastaAutenticador = null;

                        // When the flag is "F" and the application has a
                        // CodigoAutenticadorImportacao, VisivelHome becomes "T". Other flag values
                        // leave visibility as stored.
                        if (comando.Favorito == "F" && AplicativoExistente.AplicativoDalnolia.CodigoAutenticadorImportacao != null)
                            AplicativoExistente.VisivelHome = "T";

                        // This runs after the "F" clearing above, so a positive folder code still
                        // wins. With Favorito "F" and CodigoPasta 7, the link ends in folder 7.
                        // With CodigoPasta 0, it keeps the cleared or existing folder.
                        if (comando.CodigoPasta > 0)
                            AplicativoExistente.CodigoPastaAutenticador = comando.CodigoPasta;

                        // The flag is copied as sent. Values other than "F" only skip the two
                        // adjustments above.
                        AplicativoExistente.Favorito = comando.Favorito;

                        repositorio.Atualizar(AplicativoExistente);
                    }

                    // Validation problems surface here, when tracked changes are written, which is
                    // why the catch covers the whole block.
                    repositorio.SaveChanges();
                    return new RespostaComando { Sucesso = true, MensagemSucesso = "Ok" };
                }
                catch(DbEntityValidationException ex)
                {
                    string mensagem = string.Empty;
                    foreach(var validationResults in ex.EntityValidationErrors)
                    {
                        // The header names the entity type and its tracking state. Each property
                        // error is then appended with its name and message.
                        mensagem = string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:", validationResults.Entry.Entity.GetType().Name, validationResults.Entry.State);
                        foreach(var validationError in validationResults.ValidationErrors)
                        {
                            mensagem += string.Format("- Propriedade: \"{0}\", Erro: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                        }
                    }
                    Logger.Error(new Exception(mensagem));
                    // The caller gets a fixed message; the details exist only in the log.
                    return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar aplicativo;" };
                }
            }
        }

        #region Métodos IManipuladorComando

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            _transacao = new ContextoTransacao<ContextoComum>(_contextoAtual, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        #endregion

        #region Métodos IDisposable

        public void Dispose()
        {
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }

        #endregion
    }
}
