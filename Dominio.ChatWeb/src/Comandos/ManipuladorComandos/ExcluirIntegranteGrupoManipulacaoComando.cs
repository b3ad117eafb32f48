/*
 * Deletes the group member carried by the command and reports the outcome as a response object
 * rather than letting exceptions escape. The member is removed and saved through the base
 * handler's repository, and on success the same entity is returned with a localized success text.
 * Entity validation failures are turned into one logged message. Any other exception is logged as
 * it is. Both kinds of failure return a failed response with a localized delete-error text and no
 * payload.
 */
using System;
using System.Data.Entity.Validation;
using Contexto.ChatWeb.DB;
using Contexto.ChatWeb.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Utils;
using Dominio.ChatWeb.Enumeradores;
using System.Transactions;

namespace Dominio.ChatWeb.Comandos.ManipuladorComandos
{
    [ActiveClassUnityCommandHandler]
    public class ExcluirIntegranteGrupoManipulacaoComando : ManipuladorComandoGenerico<ExcluirIntegranteGrupoComando, ContextoChatWeb>
    {
        /// <summary>
        /// Sim asks the base handler for a transaction, and Serializable is the strictest isolation
        /// level, so rows it reads cannot be changed by other transactions until it ends.
        /// </summary>
        public ExcluirIntegranteGrupoManipulacaoComando(IContextoComandoDominio<ContextoChatWeb> contexto) : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(ExcluirIntegranteGrupoComando comando)
        {
            try
            {
                this.Repositorio.Remover(comando._integrante);

                this.Repositorio.SaveChanges();

                return new RespostaComandoGenerico<IntegrantesGrupo> { IsSucesso = true, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.ExcluirIntegranteGrupoSucesso), Resposta = comando._integrante };
            }
            catch (DbEntityValidationException ex)
            {
                string erro = string.Empty;

                // The log text is built from a per-entity header, holding the entity's type name
                // and tracking state, followed by one formatted fragment for each invalid property
                // with its name and message.
                foreach (var eve in ex.EntityValidationErrors)
                {

                    erro = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConfiguracaoValidacaoEntityFalha), eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        erro += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConfiguracaoValidacaoEntityPropriedadeFalha), ve.PropertyName, ve.ErrorMessage);
                    }
                }

                Logger.Error(new Exception(erro));

                // Failure responses are typed as string and leave Resposta unset, unlike the
                // success response, which carries the entity.
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.ExcluirIntegranteGrupoErro) };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.ExcluirIntegranteGrupoErro) };
            }
        }
    }
}
