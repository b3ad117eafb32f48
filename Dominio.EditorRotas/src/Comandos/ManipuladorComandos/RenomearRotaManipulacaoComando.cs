/*
 * Renames a route by copying the command's Descricao and Apelido onto a stored route record. The
 * command's RotasTemp flag chooses between the temporary table (SetorRotaTemp) and the permanent
 * one (SetorRota). Both branches load the record by Codigo through the base class Repositorio and
 * hand the changed entity to Atualizar. Every outcome is returned as a response object rather than
 * thrown: success, an entity validation failure logged with a detail message, or any other error
 * logged as it is.
 */
namespace Dominio.EditorRotas.Comandos.ManipuladorComandos
{
    using System;
    using System.Data.Entity.Validation;
    using System.Transactions;

    using Contexto.EditorRotas.DB;
    using Contexto.EditorRotas.Entidades;

    using Dominio.EditorRotas.Enumeradores;

    using InfraEstrutura;
    using InfraEstrutura.Geral;
    using InfraEstrutura.Geral.CQRS;
    using InfraEstrutura.Geral.CQRS.Comando;
    using InfraEstrutura.Geral.Dominio.Contexto;
    using InfraEstrutura.Utils;

    /// <summary>
    /// Time de Roteirização
    /// Renomeia a Rota selecionada
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class RenomearRotaManipulacaoComando : ManipuladorComandoGenerico<RenomearRotaComando, ContextoEditorRotas>
    {
        /// <summary>
        /// Hands the base handler the context together with RepositorioTipoComandoTransacao.Sim and
        /// IsolationLevel.Serializable, the same pair the other handlers in this folder pass.
        /// </summary>
        public RenomearRotaManipulacaoComando(IContextoComandoDominio<ContextoEditorRotas> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }
        
        public override IRespostaComando ExecutarComando(RenomearRotaComando comando)
        {
            try
            {
                if (comando.Rota.RotasTemp)
                {
                    var retorno = this.Repositorio.CarregarPorCodigo<SetorRotaTemp>(comando.Rota.Codigo);
                    // If no record has the code, nothing is changed, yet the method still falls
                    // through to the success response.
                    if (retorno != null)
                    {
                        retorno.Descricao = comando.Rota.Descricao;
                        retorno.Apelido = comando.Rota.Apelido;
                        this.Repositorio.Atualizar(retorno);
                    }
                }
                else
                {
                    var retorno = this.Repositorio.CarregarPorCodigo<SetorRota>(comando.Rota.Codigo);
                    if (retorno != null)
                    {
                        retorno.Descricao = comando.Rota.Descricao;
                        retorno.Apelido = comando.Rota.Apelido;
                        this.Repositorio.Atualizar(retorno);
                    }
                }
                // The success response carries no Resposta payload, only IsSucesso and a message
                // read from the XML resource.
                return new RespostaComandoGenerico<Dominio.EditorRotas.ObjetoValor.RotaSetor>
                           {
                               IsSucesso = true,
                               Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.RenomearRotaSucesso),
                           };
            }
            catch (DbEntityValidationException ex)
            {
                string msg = string.Empty;

                // Each entity's header message replaces msg instead of being appended to it, so
                // when several entities fail, the logged text keeps only the last entity's header
                // followed by its property errors.
                foreach (var eve in ex.EntityValidationErrors)
                {
                    msg = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.RenomearRotaValidacaoEntityFalha), eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        msg += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.RenomearRotaValidacaoEntityPropriedadeFalha), ve.PropertyName, ve.ErrorMessage);
                    }
                }

                // The detailed text goes only to the log; the caller gets the generic
                // RenomearRotaFalha message.
                Logger.Error(new Exception(msg));

                return new RespostaComandoGenerico<Dominio.EditorRotas.ObjetoValor.RotaSetor>
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.RenomearRotaFalha),
                };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComandoGenerico<Dominio.EditorRotas.ObjetoValor.RotaSetor>
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.RenomearRotaFalha),
                };
            }
        }
    }
}
