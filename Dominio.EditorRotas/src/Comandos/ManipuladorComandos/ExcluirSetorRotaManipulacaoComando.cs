/*
 * Deletes or deactivates a route depending on whether the command targets a temporary or a stored
 * route. Temporary routes are removed physically: after confirming the row exists through the
 * domain repository, one raw SQL block on the Dapper repository deletes its segments, points,
 * schedules and the route row. Stored routes are only flagged: an inactive one is marked deleted,
 * an active one is just deactivated, and the change is saved through the repository. A missing
 * route yields an unsuccessful response with no message, and exceptions are logged and mapped to a
 * failure message chosen by route kind.
 */
using System.Data.Entity.Validation;
using Contexto.EditorRotas.DB;
using Contexto.EditorRotas.Entidades;
using Dominio.EditorRotas.Enumeradores;
using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Utils;
using System;
using System.Transactions;

namespace Dominio.EditorRotas.Comandos.ManipuladorComandos
{
    [ActiveClassUnityCommandHandler]
    public class ExcluirSetorRotaManipulacaoComando : ManipuladorComandoGenerico<ExcluirSetorRotaComando, ContextoEditorRotas>
    {
        /// <summary>
        /// Used only for the raw delete of temporary routes; stored routes go through Repositorio.
        /// </summary>
        private readonly IRepositoryDapper _repositoryDapper;

        #region Construtor

        public ExcluirSetorRotaManipulacaoComando(IContextoComandoDominio<ContextoEditorRotas> contexto, IRepositoryDapper repositoryDapper)
            : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
            _repositoryDapper = repositoryDapper;
        }

        #endregion

        #region Overrides

        public override IRespostaComando ExecutarComando(ExcluirSetorRotaComando comando)
        {
            try
            {
                string descricao = string.Empty;
                string mensagemRetorno = string.Empty;
                // RotasTemp selects the table family: ROTAS_TEMP and its _TMP children, or the
                // stored SetorRota.
                if (comando.RotasTemp)
                {
                    // Loaded only to check existence and take the description for the message; the
                    // delete itself does not go through the repository.
                    SetorRotaTemp rotaSetor = Repositorio.CarregarPorCodigo<SetorRotaTemp>(comando.CodigoSetorRota);
                    if (rotaSetor != null)
                    {
                        descricao = rotaSetor.Descricao;
                        // Child rows keyed by the route code are removed before the ROTAS_TEMP
                        // row, all within one EXECUTE BLOCK statement; the same code fills all
                        // four placeholders.
                        string sql = string.Format(@"EXECUTE BLOCK AS BEGIN 
                                        DELETE FROM ROTAS_TRECHOS_TMP WHERE CODIGO_ROTA_TMP = {0};
                                        DELETE FROM ROTAS_PONTOS_TMP WHERE CODIGO_ROTA_TMP = {1};
                                        DELETE FROM SETORES_ROTAS_HORARIOS_TEMP WHERE CODIGOROTA_TEMP = {2};
                                        DELETE FROM ROTAS_TEMP WHERE CODIGO = {3};
                                     END", comando.CodigoSetorRota, comando.CodigoSetorRota, comando.CodigoSetorRota, comando.CodigoSetorRota);

                        _repositoryDapper.Execute(sql);
                        mensagemRetorno = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.ExcluirSetorRotaSucesso), descricao);
                    }
                    else
                    {
                        // A missing route is not an exception: no save happens and the message is
                        // empty.
                        return new RespostaComandoGenerico<SetorRota>
                        {
                            IsSucesso = false,
                            Mensagem = string.Empty,
                            Resposta = null
                        };
                    }
                }
                else
                {
                    SetorRota rotaSetor = Repositorio.CarregarPorCodigo<SetorRota>(comando.CodigoSetorRota);
                    if (rotaSetor != null)
                    {
                        // Deleting an active route takes two calls: the first only sets Ativo 'F'
                        // and clears DataAtivacao, and a second call then sets Apagado 'T'. The
                        // row itself is never removed. Ativo must not be null, as Equals is called
                        // on it.
                        if (rotaSetor.Ativo.Equals("F"))
                        {
                            rotaSetor.Apagado = "T";
                            descricao = rotaSetor.Descricao;
                            mensagemRetorno = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.ExcluirSetorRotaSucesso), descricao);
                        }
                        else
                        {
                            descricao = rotaSetor.Descricao;
                            rotaSetor.Ativo = "F";
                            rotaSetor.DataAtivacao = null;
                            mensagemRetorno = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.InativarSetorRotaSucesso), descricao);
                        }
                        Repositorio.Atualizar(rotaSetor);
                    }
                    else
                    {
                        return new RespostaComandoGenerico<SetorRota>
                        {
                            IsSucesso = false,
                            Mensagem = string.Empty,
                            Resposta = null
                        };
                    }
                }
                // Runs for both branches; in the temporary branch the loaded entity was not
                // modified by this method.
                Repositorio.SaveChanges();
                return new RespostaComandoGenerico<SetorRota>
                {
                    IsSucesso = true,
                    Mensagem = mensagemRetorno,
                    Resposta = null
                };
            }
            catch (DbEntityValidationException ex)
            {
                // The entity type, state and property errors go only to the log; the caller sees
                // the generic ExcluirSetorRotaFalha message.
                string mensagem = string.Empty;
                foreach (DbEntityValidationResult result in ex.EntityValidationErrors)
                {
                    mensagem = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.ExcluirSetorRotaValidacaoEntityFalha), result.Entry.Entity.GetType().Name, result.Entry.State);
                    foreach (DbValidationError prop in result.ValidationErrors)
                    {
                        mensagem += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.ExcluirSetorRotaValidacaoEntityPropriedadeFalha), prop.PropertyName, prop.ErrorMessage);
                    }
                }
                Logger.Error(new Exception(mensagem));
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.ExcluirSetorRotaFalha)
                };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // The failure text follows the branch that was attempted: deletion failure for
                // temporary routes and deactivation error for stored ones, even when the stored
                // route was being marked deleted.
                if (comando.RotasTemp)
                {
                    return new RespostaComandoGenerico<string>
                    {
                        IsSucesso = false,
                        Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.ExcluirSetorRotaFalha)
                    };
                }
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.InativarSetorRotaErro)
                };
            }
        }
        #endregion

    }
}
