/*
 * Stores a new chat message taken from the command and returns it in a success response. The send
 * time is stamped on the server and the message's conversation reference is cleared. The message
 * is then added and saved through the base handler's transactional repository at serializable
 * isolation. Entity validation errors are merged into one logged message. Every failure returns a
 * failed response with a localized save-message error text.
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
    public class SalvarMensagemManipulacaoComando : ManipuladorComandoGenerico<SalvarMensagemComando, ContextoChatWeb>
    {
        public SalvarMensagemManipulacaoComando(IContextoComandoDominio<ContextoChatWeb> contexto) : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(SalvarMensagemComando comando)
        {
            try
            {
                // Overwrites any time the caller supplied with the server's local clock, since
                // DateTime.Now is not UTC.
                comando.Mensagem.DataEnviada = DateTime.Now;
                var identificador = comando.Mensagem.Conversa.Identificador;
                var tipo = comando.Mensagem.Conversa.Tipo;
                // Entity Framework's add also marks reachable related objects as added, so
                // clearing the conversation reference keeps that object from being inserted along
                // with the message.
                comando.Mensagem.Conversa = null;

                this.Repositorio.Adicionar(comando.Mensagem);
                this.Repositorio.SaveChanges();

                // The message returned here still has its Conversa reference cleared from the step
                // above.
                return new RespostaComandoGenerico<Mensagem> { IsSucesso = true, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConversaSucesso), Resposta = comando.Mensagem };
            }
            catch (DbEntityValidationException ex)
            {
                string erro = string.Empty;

                foreach (var eve in ex.EntityValidationErrors)
                {

                    erro = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConfiguracaoValidacaoEntityFalha), eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        erro += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConfiguracaoValidacaoEntityPropriedadeFalha), ve.PropertyName, ve.ErrorMessage);
                    }
                }

                Logger.Error(new Exception(erro));

                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarMensagemErro) };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarMensagemErro) };
            }
        }
    }
}
