/*
 * Finds or creates a conversation keyed by Identificador and Tipo inside a serializable
 * transaction, and returns the conversation the caller should use. When a match exists, the stored
 * one replaces the command's object; otherwise the command's object is inserted. Errors are logged
 * and returned as a failed response with a localized message.
 */
using System;
using System.Data.Entity.Validation;
using System.Linq;
using Contexto.ChatWeb.DB;
using Contexto.ChatWeb.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Utils;
using Dominio.ChatWeb.Especificacao;
using Dominio.ChatWeb.Enumeradores;
using System.Transactions;

namespace Dominio.ChatWeb.Comandos.ManipuladorComandos
{
    /// <summary>
    /// Finds the conversation for an identifier and type, creating it only when none exists, so
    /// repeated calls do not duplicate it.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class SalvarConversaManipulacaoComando : ManipuladorComandoGenerico<SalvarConversaComando, ContextoChatWeb>
    {
        /// <summary>
        /// Sim asks the base handler for a transaction and Serializable sets its isolation, which
        /// the existence check below relies on.
        /// </summary>
        public SalvarConversaManipulacaoComando(IContextoComandoDominio<ContextoChatWeb> contexto) : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(SalvarConversaComando comando)
        {
            try
            {
                // Matches on Identificador and Tipo; the serializable isolation keeps two
                // concurrent calls from both seeing zero rows and both inserting.
                var conversa = this.Repositorio.CarregarPorEspecificacoes(
                                        EspecificacaoChatWeb.CarregarConversaPorMatriculaMotoristaTipoConversa(comando.Conversa.Identificador, comando.Conversa.Tipo))
                                                    .ToList();
                // Zero rows means insert. With one or more matches no write happens and the first
                // match is used, so in that case none of the incoming conversation's other fields
                // are saved.
                if (conversa.Count == 0)
                {
                    this.Repositorio.Adicionar(comando.Conversa);
                    // SaveChanges runs only on the insert path, so validation errors can arise
                    // only there.
                    this.Repositorio.SaveChanges();
                }
                else
                    comando.Conversa = conversa.FirstOrDefault();

                // Resposta is either the inserted incoming object or the stored match, never both.
                return new RespostaComandoGenerico<Conversa> { IsSucesso = true, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConversaSucesso), Resposta = comando.Conversa };
            }
            catch (DbEntityValidationException ex)
            {
                string erro = string.Empty;

                foreach (var eve in ex.EntityValidationErrors)
                {

                    // The header is assigned per entity rather than appended, so only the last
                    // failing entity and its property errors are logged.
                    erro = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConfiguracaoValidacaoEntityFalha), eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        erro += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConfiguracaoValidacaoEntityPropriedadeFalha), ve.PropertyName, ve.ErrorMessage);
                    }
                }

                Logger.Error(new Exception(erro));

                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConversaErro) };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConversaErro) };
            }
        }
    }
}
