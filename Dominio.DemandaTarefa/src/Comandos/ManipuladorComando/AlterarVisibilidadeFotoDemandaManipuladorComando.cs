/*
 * Handles the command that toggles whether a demand photo appears in the report. Executar builds a
 * repository on the injected context, loads the DemandaApontamentoFoto by code, flips its
 * Relatorio flag, saves it and returns a RespostaComando holding the photo. Errors are not thrown
 * to the caller: the method logs them and returns Sucesso false. BeginTransaction opens a
 * transaction on the same context and keeps a reference to it. Dispose releases that context.
 */
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Tipos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Data.Entity.Validation;
using System.Transactions;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    /// <summary>
    /// Classe de implementação da handler AlterarVisibilidadeFotoDemandaManipuladorComando
    /// </summary>
    [ActiveClassUnityCommandHandler]

    public class AlterarVisibilidadeFotoDemandaManipuladorComando : IManipuladorComando<AlterarVisibilidadeFotoDemandaComando>, IDisposable
    {
        /// <summary>
        /// Contexto de comando do domínio.
        /// </summary>
        private IContextoComandoDominio<ContextoDemandaTarefa> _contexto;


        /// <summary>
        /// Construtor que preenche o contexto
        /// </summary>
        /// <param name="contexto">contexto injetado</param>
        public AlterarVisibilidadeFotoDemandaManipuladorComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Alterna a exibição da foto da demanda no relatório
        /// </summary>
        /// <param name="comando">Comando com o código da foto</param>
        /// <returns>retorna a resposta do comando com a foto alterada</returns>
        public object Executar(AlterarVisibilidadeFotoDemandaComando comando)
        {
            try
            {
                var rep = new RepositorioComandoDominio<DemandaApontamentoFoto, ContextoDemandaTarefa>(_contexto);
                // There is no null check here. If the lookup yields null, the next line throws and
                // the general catch below logs the exception.
                var foto = rep.CarregarPorCodigo(comando.CodigoFoto);
                // Verdadeiro becomes Falso, and every other value becomes Verdadeiro. Running the
                // command twice therefore ends on Verdadeiro, even if the photo started out Falso.
                foto.Relatorio = foto.Relatorio == TiposLogicos.Verdadeiro ? TiposLogicos.Falso : TiposLogicos.Verdadeiro;
                rep.Atualizar(foto);
                // Edits are written only at this call. A DbEntityValidationException raised while
                // saving is caught by the first handler below.
                rep.SaveChanges();
                return new RespostaComando() { Objeto = foto, Sucesso = true };
            }
            catch (DbEntityValidationException dbEx)
            {
                string msg = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // Each entity's header replaces msg instead of being appended. With several
                    // invalid entities, the logged text holds the header and property errors of
                    // the last one only.
                    msg = string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        msg += string.Format("- Propriedade: \"{0}\", Erro: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                // The validation text is wrapped in an Exception before it is logged. The caller
                // sees only Sucesso false and gets neither the message nor the photo.
                Logger.Error(new Exception(msg));
                return new RespostaComando() { Sucesso = false };
            }
            catch (Exception ex)
            {
                // Any other failure, such as a missing photo or a database error, is logged and
                // reported as Sucesso false with no Objeto.
                Logger.Error(ex);
                return new RespostaComando() { Sucesso = false };
            }
        }

        /// <summary>
        /// Transação sobre o contexto deste manipulador, aberta por quem o executa.
        /// </summary>
        private InfraEstrutura.Geral.IContextoTransacao _transacao;

        /// <summary>
        /// The isolation level defaults to ReadUncommitted. Each call replaces the stored
        /// transaction, and nothing in this class sets it back to null.
        /// </summary>
        public InfraEstrutura.Geral.IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            _transacao = new InfraEstrutura.Geral.CQRS.Dominio.ContextoTransacaoDominio<ContextoDemandaTarefa>(_contexto, isolationLevel);
            return _transacao;
        }

        /// <summary>
        /// Returns true once BeginTransaction has been called at least once, whatever state that
        /// transaction is in now.
        /// </summary>
        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        /// <summary>
        /// Disposes the injected context, so the handler cannot be used afterwards. A null context
        /// is skipped.
        /// </summary>
        public void Dispose()
        {
            if (_contexto != null)
                _contexto.Dispose();
        }
    }
}
