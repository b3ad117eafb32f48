/*
 * Overwrites the street, cross streets and instruction of route segments, and the hour and weekday
 * of their times, in either the draft tables or the final tables. The Temp flag chooses which, and
 * both branches follow the same steps on different entity types. Each segment in the command is
 * loaded by code, changed and marked updated. Its times are handled the same way, and nothing is
 * saved until every item has been handled. A success returns the command's own list, while any
 * exception is logged and returns a failure response with a generic message.
 */
using Contexto.EditorRotas.DB;
using Dominio.EditorRotas.Comandos.ManipuladorComandos.Modelo;
using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Enumeradores = Dominio.EditorRotas.Enumeradores;

namespace Dominio.EditorRotas.Comandos.ManipuladorComandos
{

    /// <summary>
    /// Edits are tracked through the context repository and written by a single SaveChanges call at
    /// the end.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class SalvarInconformidadeManipuladorComando : ManipuladorComandoGenerico<SalvarInconformidadeComando, ContextoEditorRotas>
    {
        /// <summary>
        /// Passes a transactional repository mode and Serializable isolation to the base class. The
        /// handler keeps no state of its own, so all loads and updates go through the base
        /// repository.
        /// </summary>
        public SalvarInconformidadeManipuladorComando(
            IContextoComandoDominio<ContextoEditorRotas> contexto
        ) : base(contexto,
                 RepositorioTipoComandoTransacao.Sim,
                 IsolationLevel.Serializable)
        {
        }

        /// <summary>
        /// Saves street, cross streets, instruction and weekly times for each segment in the
        /// command. Temp chooses between the draft tables and the final tables. The command's list
        /// is returned unchanged on success.
        /// </summary>
        public override IRespostaComando ExecutarComando(SalvarInconformidadeComando comando)
        {
            List<InconformidadesTrechos> listInconformidades;
            try
            {
                // The list is copied once here so the same instance can be iterated and returned.
                // If InconformidadesTrechos is null, ToList throws and the general catch returns
                // the failure response.
                listInconformidades = comando.InconformidadesTrechos.ToList();
                listInconformidades.ForEach(i =>
                {
                    // Final tables: SetorRotaTrecho and SetorRotaHorario entities are loaded by
                    // their codes.
                    if (comando.Temp == false)
                    { 
                        // A segment code that is not found is skipped, but its times are still
                        // processed.
                        var trechos = this.Repositorio.CarregarPorCodigo<Contexto.EditorRotas.Entidades.SetorRotaTrecho>(i.Codigo);
                        if (trechos != null)
                        {
                            trechos.Rua = i.Rua;
                            trechos.TransversalInicio = i.TransversalInicio;
                            trechos.TransversalFim = i.TransversalFim;
                            trechos.Instrucao = i.Instrucao;

                            this.Repositorio.Atualizar<Contexto.EditorRotas.Entidades.SetorRotaTrecho>(trechos);
                        }

                        // A segment with null RotaHorarios keeps its times untouched. An empty
                        // list does the same, with no loads.
                        if (i.RotaHorarios != null)
                        {
                            i.RotaHorarios.ForEach(y =>
                            {
                                // Each time is loaded by its own code, not found through the
                                // segment, so a time code may belong to any segment. If no time
                                // has this code, the next line throws, the general catch answers
                                // with the failure response, and SaveChanges is never reached.
                                var horarios = this.Repositorio.CarregarPorCodigo<Contexto.EditorRotas.Entidades.SetorRotaHorario>(y.Codigo);
                                horarios.Hora = y.Hora;
                                // The numeric value of DiaSemana is what gets stored.
                                horarios.DiaSemana = y.DiaSemana.GetHashCode();

                                this.Repositorio.Atualizar<Contexto.EditorRotas.Entidades.SetorRotaHorario>(horarios);
                            });
                        }
                    }
                    else
                    {
                        // Draft tables: the same steps as the branch above, with
                        // SetorRotaTrechoTemp and SetorRotaHorarioTemp.
                        var trechos = this.Repositorio.CarregarPorCodigo<Contexto.EditorRotas.Entidades.SetorRotaTrechoTemp>(i.Codigo);
                        if (trechos != null)
                        {
                            trechos.Rua = i.Rua;
                            trechos.TransversalInicio = i.TransversalInicio;
                            trechos.TransversalFim = i.TransversalFim;
                            trechos.Instrucao = i.Instrucao;

                            this.Repositorio.Atualizar<Contexto.EditorRotas.Entidades.SetorRotaTrechoTemp>(trechos);
                        }

                        if (i.RotaHorarios != null)
                        {
                            i.RotaHorarios.ForEach(y =>
                            {
                                // As in the final branch, a time code that is not found stops the
                                // loop by throwing before anything is saved.
                                var horarios = this.Repositorio.CarregarPorCodigo<Contexto.EditorRotas.Entidades.SetorRotaHorarioTemp>(y.Codigo);
                                horarios.Hora = y.Hora;
                                horarios.DiaSemana = y.DiaSemana.GetHashCode();

                                this.Repositorio.Atualizar<Contexto.EditorRotas.Entidades.SetorRotaHorarioTemp>(horarios);
                            });
                        }
                    }
                    
                });

                // All segments and times are saved together here, so a validation failure on any
                // one of them stores none.
                this.Repositorio.SaveChanges();

                // Success carries a List of InconformidadesTrechos, while both failures carry a
                // string response with no Resposta. Callers must check IsSucesso before reading
                // the payload.
                return new RespostaComandoGenerico<List<InconformidadesTrechos>>()
                {
                    IsSucesso = true,
                    Mensagem = Enumeradores.EMensagensRetornoSetorRota.SalvarInformacoesTrecho.ReadXML(),
                    Resposta = listInconformidades,
                };
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // Collects the validation errors into one message for the log. The caller only
                // receives the generic error message.
                string errorMessages = string.Empty;

                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format(Enumeradores.EMensagensRetornoSetorRota.RenomearRotaValidacaoEntityFalha.ReadXML(), validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += string.Format(Enumeradores.EMensagensRetornoSetorRota.RenomearRotaValidacaoEntityPropriedadeFalha.ReadXML(), validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                InfraEstrutura.Logger.Error(new Exception(errorMessages));
                return new RespostaComandoGenerico<string>()
                {
                    IsSucesso = false,
                    Mensagem = Enumeradores.EMensagensRetornoSetorRota.ErroAoSalvarInconformidades.ReadXML()
                };
            }
            catch (Exception e)
            {
                // Any other exception ends here, including one from a failed load or update.
                // Because it is thrown before SaveChanges, this handler saves none of the
                // command's edits.
                InfraEstrutura.Logger.Error(e);
                return new RespostaComandoGenerico<string>()
                {
                    IsSucesso = false,
                    Mensagem = Enumeradores.EMensagensRetornoSetorRota.ErroAoSalvarInconformidades.ReadXML()
                };
            }
        }
    }
}
