/*
 * Saves the alert sound and colour settings. It loads the row for the incoming Codigo, then either
 * copies selected fields onto that row or inserts the incoming object, and commits both cases with
 * one SaveChanges. Any failure is caught, logged and turned into a failed response with a
 * localized message, so the method never throws to its caller.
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
    /// Upserts the single alert settings record, keyed by Codigo; uses the ComandoExecuteNonQuery
    /// mode instead of Transacao.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class SalvarConfiguracoesAvisosManipulacaoComando : ManipuladorComandoGenerico<SalvarConfiguracoesAvisosComando, ContextoChatWeb>
    {
        /// <summary>
        /// Passes RepositorioTipoComandoTransacao.Nao where the other handlers here pass Sim; the
        /// isolation level is still given as Serializable.
        /// </summary>
        public SalvarConfiguracoesAvisosManipulacaoComando(IContextoComandoDominio<ContextoChatWeb> contexto) : base(contexto, RepositorioTipoComandoTransacao.Nao, IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(SalvarConfiguracoesAvisosComando comando)
        {
            try
            {
                // A Codigo with no stored row (for example 0 on first save) yields null and leads
                // to an insert of the incoming object.
                ConfiguracoesAvisos configuracao = this.Repositorio.CarregarPorCodigo<ConfiguracoesAvisos>(comando.Configuracoes.Codigo);

                // A found row is updated in place; otherwise the incoming object itself is added,
                // with whatever Codigo it carries.
                if (configuracao != null)
                {
                    // Only these seven sound and colour fields are copied; any other incoming
                    // field is left as stored.
                    configuracao.AvisoSonoroAlerta = comando.Configuracoes.AvisoSonoroAlerta;
                    configuracao.AvisoSonoroAlertaCritico = comando.Configuracoes.AvisoSonoroAlertaCritico;
                    configuracao.AvisoSonoroChat = comando.Configuracoes.AvisoSonoroChat;
                    configuracao.CorAlerta = comando.Configuracoes.CorAlerta;
                    configuracao.CorAlertaCritico = comando.Configuracoes.CorAlertaCritico;
                    configuracao.CorChat = comando.Configuracoes.CorChat;
                    configuracao.CorChatEmUso = comando.Configuracoes.CorChatEmUso;

                    this.Repositorio.Atualizar(configuracao);
                }
                else
                    this.Repositorio.Adicionar(comando.Configuracoes);


                // One SaveChanges commits either the update or the insert, and it is where
                // validation and database errors surface.
                this.Repositorio.SaveChanges();

                // Unlike the other handlers, no entity is returned in Resposta on success.
                return new RespostaComandoGenerico<ConfiguracoesAvisos> { IsSucesso = true, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConfiguracoesAvisosSucesso) };
            }
            catch (DbEntityValidationException ex)
            {
                string erro = string.Empty;

                // For each failing entity the header is assigned, not appended, so with two
                // failing entities A and B only B's header and B's property errors remain in erro.
                foreach (var eve in ex.EntityValidationErrors)
                {

                    erro = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConfiguracaoValidacaoEntityFalha), eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        erro += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConfiguracaoValidacaoEntityPropriedadeFalha), ve.PropertyName, ve.ErrorMessage);
                    }
                }

                // The validation details are wrapped in a new Exception, so the logged entry
                // carries the text but not the original exception's stack.
                Logger.Error(new Exception(erro));

                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConfiguracoesAvisosErro) };
            }
            catch (Exception ex)
            {
                // Any other exception, including the one from a null Configuracoes on the command,
                // is logged as is and mapped to the same failure message.
                Logger.Error(ex);
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConfiguracoesAvisosErro) };
            }
        }
    }
}
