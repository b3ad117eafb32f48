/*
 * Deletes a user's FiscolAppLastModified records that match a date and an information type, and
 * returns a RespostaComando that reports success or a logged failure. Executar chooses between the
 * single-type and the multi-type specification, removes each match through one repository and
 * saves once. As in the session handler, BeginTransaction wraps the injected context and Dispose
 * disposes it, so this handler owns that context.
 */
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades.FiscolApp;
using Dominio.DemandaTarefa.Especificacao;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Data.Entity.Validation;
using System.Linq;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class RemoverLastModifiedUsuarioManipulacaoComando : IManipuladorComando<RemoverLastModifiedUsuarioComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoDemandaTarefa> _contexto;

        public RemoverLastModifiedUsuarioManipulacaoComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(RemoverLastModifiedUsuarioComando comando)
        {
            try
            {
                var repositorio = new RepositorioComandoDominio<FiscolAppLastModified, ContextoDemandaTarefa>(_contexto);
                // A set TipoInformacao takes precedence; TiposInformacoes is only read when
                // TipoInformacao is null.
                if (comando.TipoInformacao != null)
                {
                    // ToList takes a snapshot of the matches before the loop, so Remover is not
                    // called while the query result is still being read.
                    foreach (var lastModified in repositorio.CarregarPorEspecificacoes(RestEspeficicacao.CarregarPorUsuarioEData(comando.CodigoUsuario, comando.DataHora, comando.TipoInformacao.Value)).ToList())
                    {
                        repositorio.Remover(lastModified);
                    }
                }
                else {
                    foreach (var lastModified in repositorio.CarregarPorEspecificacoes(RestEspeficicacao.CarregarPorUsuarioEData(comando.CodigoUsuario, comando.DataHora, comando.TiposInformacoes)).ToList())
                    {
                        repositorio.Remover(lastModified);
                    }
                }
                // One save commits all removals together; when nothing matched, it still runs and,
                // if it does not throw, the response reports success.
                repositorio.SaveChanges();

                return new RespostaComando { Objeto = null, MensagemSucesso = "LastModified Removidos!", Sucesso = true };
            }
            catch (DbEntityValidationException ex)
            {
                string excetpion = string.Empty;

                foreach (var eve in ex.EntityValidationErrors)
                {
                    // After each entity's header, its errors are appended as "- Propriedade"
                    // fragments, and the resulting text is logged as a new Exception.
                    excetpion = string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        excetpion += string.Format("- Propriedade: \"{0}\", Erro: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                Logger.Error(new Exception(excetpion));
                return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar a tarefa, consulte o Elmah" };
            }
            catch (Exception ex)
            {
                // Any other failure is logged as thrown and turned into the same failure response,
                // so callers get a RespostaComando rather than an exception from Executar.
                Logger.Error(ex);
                return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar a tarefa, consulte o Elmah" };
            }
        }

        /// <summary>
        /// Transação sobre o contexto deste manipulador, aberta por quem o executa.
        /// </summary>
        private InfraEstrutura.Geral.IContextoTransacao _transacao;

        public InfraEstrutura.Geral.IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            _transacao = new InfraEstrutura.Geral.CQRS.Dominio.ContextoTransacaoDominio<ContextoDemandaTarefa>(_contexto, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            // True once BeginTransaction has been called; no code in this class resets the field.
            return _transacao != null;
        }

        public void Dispose()
        {
            if (_contexto != null)
                _contexto.Dispose();
        }
    }
}
