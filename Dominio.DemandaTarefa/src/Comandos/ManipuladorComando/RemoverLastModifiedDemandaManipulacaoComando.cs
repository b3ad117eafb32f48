/*
 * Deletes FiscolAppLastModified entries for a user, a date and a demand. The specification used
 * depends on whether the command carries a single TipoInformacao or the TiposInformacoes set, and
 * every matching entry is passed to RemoverRange before one SaveChanges. A repository is built
 * over the injected context on each call. Entity validation errors are gathered into one logged
 * message, and both those and any other exception end in a failure response naming the user, date
 * and demand.
 */
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Entidades.FiscolApp;
using Dominio.DemandaTarefa.ComandosHandlers.Comandos;
using Dominio.DemandaTarefa.Especificacao;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.Repositorios;
using System;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class RemoverLastModifiedDemandaManipulacaoComando : InfraEstrutura.Geral.IManipuladorComando<RemoverLastModifiedDemandaComando>
    {
        /// <summary>
        /// Injected context wrapped by the repository built in Executar and released by Dispose.
        /// </summary>
        private IContextoComandoDominio<ContextoDemandaTarefa> _contexto;

        public RemoverLastModifiedDemandaManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoDemandaTarefa> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(RemoverLastModifiedDemandaComando comando)
        {
            try
            {
                var repositorio = new RepositorioComandoDominio<FiscolAppLastModified, ContextoDemandaTarefa>(_contexto);

                // A value in the nullable TipoInformacao takes priority and narrows the match to
                // that one type. Only when it is null is the TiposInformacoes set used instead,
                // through the other overload of the same specification.
                if (comando.TipoInformacao != null)
                    repositorio.RemoverRange(repositorio.CarregarPorEspecificacoes(RestEspeficicacao.CarregarPorUsuarioDataEDemanda(comando.CodigoUsuario, comando.DataHora, comando.TipoInformacao.Value, comando.CodigoDemanda)));
                else
                    repositorio.RemoverRange(repositorio.CarregarPorEspecificacoes(RestEspeficicacao.CarregarPorUsuarioDataEDemanda(comando.CodigoUsuario, comando.DataHora, comando.TiposInformacoes, comando.CodigoDemanda)));

                // This runs even when nothing matched; with no removals, the success response is
                // still returned.
                repositorio.SaveChanges();

                return new RespostaComando() { Objeto = null, MensagemSucesso = "LastModified Removidos!", Sucesso = true };
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Log text: for each entity, a header with its type name and state, followed by
                // one "- Propriedade: ..., Erro: ..." part per invalid property.
                string retorno = string.Empty;

                foreach (var errors in dbEx.EntityValidationErrors)
                {
                    retorno =
                        string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:",
                        errors.Entry.Entity.GetType().Name,
                        errors.Entry.State);

                    foreach (var erro in errors.ValidationErrors)
                        retorno += string.Format("- Propriedade: \"{0}\", Erro: \"{1}\"", erro.PropertyName, erro.ErrorMessage);
                }

                Logger.Error(new Exception(retorno));
                // The caller sees only the identifying values; the validation detail goes to the
                // log.
                return new RespostaComando() { Sucesso = false, MensagemErro = string.Format("Erro ao remover last modified para usuário {0}, data {1} e demanda {2}", comando.CodigoUsuario, comando.DataHora, comando.CodigoDemanda) };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Any other failure, including one raised while loading or removing, ends here
                // with the same message.
                return new RespostaComando() { Sucesso = false, MensagemErro = string.Format("Erro ao remover last modified para usuário {0}, data {1} e demanda {2}", comando.CodigoUsuario, comando.DataHora, comando.CodigoDemanda) };
            }
        }

        public InfraEstrutura.Geral.IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            throw new NotImplementedException();
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            if (_contexto != null)
                _contexto.Dispose();
        }
    }
}
