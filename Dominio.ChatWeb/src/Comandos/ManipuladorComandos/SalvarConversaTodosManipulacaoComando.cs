/*
 * Finds or creates the single company-wide conversation for CodigoEmpresa in a serializable
 * transaction. The lookup ignores the command's identifier and type. If the company already has
 * such a conversation, the incoming one is swapped for the stored one and is not saved. Failures
 * are logged and returned as a failed response with a localized message.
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
    /// Finds or creates the company-wide conversation for CodigoEmpresa, keeping at most one per
    /// company.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class SalvarConversaTodosManipulacaoComando : ManipuladorComandoGenerico<SalvarConversaTodosComando, ContextoChatWeb>
    {
        /// <summary>
        /// Uses the same transaction mode and isolation as the other find-or-create handler, so two
        /// concurrent calls for one company cannot both see no row and both insert.
        /// </summary>
        public SalvarConversaTodosManipulacaoComando(IContextoComandoDominio<ContextoChatWeb> contexto) : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(SalvarConversaTodosComando comando)
        {
            try
            {
                // Looks up by company only; the incoming conversation's identifier and type play
                // no part in the match.
                var existeGrupoTodos = this.Repositorio.CarregarPorEspecificacoes(
                                        EspecificacaoChatWeb.CarregarConversaTodosPorEmpresa(comando.Conversa.CodigoEmpresa))
                                                    .ToList();
                // With no stored conversation the incoming one is inserted as is. With several,
                // the first one the query returns is chosen, in whatever order the query yields
                // them.
                if (existeGrupoTodos.Count == 0)
                {
                    this.Repositorio.Adicionar(comando.Conversa);
                    this.Repositorio.SaveChanges();
                }
                else
                    comando.Conversa = existeGrupoTodos.FirstOrDefault();

                // The success message is the same SalvarConversaSucesso text used by the
                // per-identifier conversation handler.
                return new RespostaComandoGenerico<Conversa> { IsSucesso = true, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConversaSucesso), Resposta = comando.Conversa };
            }
            catch (DbEntityValidationException ex)
            {
                string erro = string.Empty;

                foreach (var eve in ex.EntityValidationErrors)
                {

                    // The header is assigned per entity, not appended: for two failing entities
                    // only the second's header and its property errors end up in erro.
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
                // Non-validation errors, such as the one from a null Conversa on the command, are
                // logged unchanged and give the same failure text.
                Logger.Error(ex);
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConversaErro) };
            }
        }
    }
}
