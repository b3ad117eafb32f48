/*
 * Inserts a new chat group, with whatever objects are attached to it, in a serializable
 * transaction, stamping the start date first. On success the same group instance is returned. On
 * any error the exception is logged and a failed response with a localized message is returned.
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
    /// <summary>
    /// Inserts a new group, with any attached graph, stamping its start date.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class SalvarNovoGrupoManipulacaoComando : ManipuladorComandoGenerico<SalvarNovoGrupoComando, ContextoChatWeb>
    {
        /// <summary>
        /// Passes Sim and Serializable to the base handler, the same settings as the group edit and
        /// member removal handlers.
        /// </summary>
        public SalvarNovoGrupoManipulacaoComando(IContextoComandoDominio<ContextoChatWeb> contexto) : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(SalvarNovoGrupoComando comando)
        {
            try
            {
                // DataInicio is always the server's local time at insertion, overriding any client
                // value.
                comando.Grupo.DataInicio = DateTime.Now;

                // Adicionar receives the command's whole object graph; nothing here checks for an
                // existing group with the same Codigo or Nome.
                this.Repositorio.Adicionar(comando.Grupo);
                this.Repositorio.SaveChanges();

                // Resposta is the same instance that was added, carrying the DataInicio set above.
                return new RespostaComandoGenerico<GrupoChat> { IsSucesso = true, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarNovoGrupoSucesso), Resposta = comando.Grupo };
            }
            catch (DbEntityValidationException ex)
            {
                string erro = string.Empty;

                foreach (var eve in ex.EntityValidationErrors)
                {

                    // Each entity's header replaces the earlier text, so only the last failing
                    // entity's header and property errors reach the log.
                    erro = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConfiguracaoValidacaoEntityFalha), eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        erro += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConfiguracaoValidacaoEntityPropriedadeFalha), ve.PropertyName, ve.ErrorMessage);
                    }
                }

                Logger.Error(new Exception(erro));

                // Validation failures are logged with entity and property names; the caller only
                // sees the generic failure text.
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarNovoGrupoErro) };
            }
            catch (Exception ex)
            {
                // Any other failure is logged and mapped to the same message, including a null
                // Grupo, which throws on the DataInicio assignment.
                Logger.Error(ex);
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarNovoGrupoErro) };
            }
        }
    }
}
