/*
 * Handles a command that activates a sector route, schedules its activation or cancels that
 * schedule, and then publishes the outcome to a message queue. When the command refers to a
 * temporary route, immediate activation runs raw Firebird SQL through one Dapper connection and
 * transaction. That SQL copies stretches, hourly speeds and points from the temporary tables into
 * the destination route, relinks its pacman rows, deletes the temporary data, and afterwards
 * starts a background task that recomputes out-of-range stretch distances. Scheduling, cancelling
 * and the non-temporary path only change the route entity through the base repository. Every
 * result, including caught failures, is sent as a RotaAtivada event together with the original
 * command.
 */
using AutoMapper;
using Contexto.EditorRotas.DB;
using Contexto.EditorRotas.Entidades;
using Dapper;

using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral;
using InfraEstrutura.Utils;
using InfraEstrutura.ActiveMQ;

using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using Contexto.EditorRotas.ObjetoValor;
using Dominio.EditorRotas.Enumeradores;
using Dominio.EditorRotas.ObjetoValor;
using Util = InfraEstrutura.Util;

namespace Dominio.EditorRotas.Comandos.ManipuladorComandos
{
    using Task = System.Threading.Tasks.Task;
    using Util = InfraEstrutura.Util;

    /// <summary>
    /// The handler derives from the generic command handler typed on this command and the
    /// editor-routes context, which supplies the Repositorio used by the entity-based paths below.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class AtivarSetorRotaManipulacaoComando : ManipuladorComandoGenerico<AtivarSetorRotaComando, ContextoEditorRotas>
    {
        #region Propriedades

        /// <summary>
        /// Supplies the raw connection for immediate activation and runs the queries of the
        /// background distance recalculation.
        /// </summary>
        private readonly IRepositoryDapper _repositoryDapper;

        #endregion

        #region Construtores

        /// <summary>
        /// The base receives the transactional option and the Serializable isolation level, so the
        /// handler is configured for the strictest isolation.
        /// </summary>
        public AtivarSetorRotaManipulacaoComando(IContextoComandoDominio<ContextoEditorRotas> contexto, IRepositoryDapper repositoryDapper)
            : base(contexto, RepositorioTipoComandoTransacao.Sim, System.Transactions.IsolationLevel.Serializable)
        {
            _repositoryDapper = repositoryDapper;
        }
        #endregion

        #region Métodos

        /// <summary>
        /// Routing example: with RotaTemp true and CodigoNovaRota set, a DataAgendamento of today
        /// or earlier activates now, a later date schedules, and a null date cancels the schedule;
        /// with RotaTemp false the command goes to AtivarRotaInativa.
        /// </summary>
        public override IRespostaComando ExecutarComando(AtivarSetorRotaComando comando)
        {
			IRespostaComando respostaComando;
            try
            {
                if (comando.RotaTemp)
                {
                    var rotaTemp = base.Repositorio.CarregarPorCodigo<SetorRotaTemp>(comando.Codigo);

                    // A temporary route without a destination route has nothing to activate; the
                    // failure message depends on whether it also refers to a currently active
                    // route.
                    if (rotaTemp.CodigoNovaRota.HasValue == false)
                    {
                        var mensagem = rotaTemp.CodigoRotaAtiva.HasValue
                                         ? XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.AtivarSetorRotaClonadaFalha)
                                         : XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.AtivarSetorRotaFalha);
                        respostaComando = new RespostaComandoGenerico<string>()
                        {
                            IsSucesso = false,
                            Mensagem = mensagem
                        };
                    }
                    else
                    {
                        if (comando.DataAgendamento != null)
                        {
                            // Only calendar dates are compared, so a time late today still counts
                            // as today, and past dates also activate immediately.
                            if (comando.DataAgendamento.Value.Date <= DateTime.Now.Date)
                            {
                                respostaComando = AtivarRota(rotaTemp, comando);
                            }
                            else
                                respostaComando = AgendarAtivacao(rotaTemp.CodigoNovaRota, comando);
                        }
                        else
                        {
                            // With no date, the schedule is cleared on the destination route; the
                            // temporary route itself is left untouched.
                            respostaComando = CancelarAgendamento(rotaTemp.CodigoNovaRota.Value);
                        }
                    }
                }
                else
                {
                    // Here comando.Codigo is read as the code of a SetorRota rather than of a
                    // SetorRotaTemp.
                    respostaComando = AtivarRotaInativa(comando);
                }
            }
            catch (DbEntityValidationException dbEx)
            {
                // erros is assigned, not appended, at each entity, so the logged text keeps only
                // the last entity's header and its property errors.
                string erros = string.Empty;

                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    erros = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.AtivarSetorRotaValidacaoEntityFalha),
                                                                    eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        erros += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.AtivarSetorRotaValidacaoEntityPropriedadeFalha),
                                               ve.PropertyName, ve.ErrorMessage);
                    }
                }

                // The detailed validation text goes only to the log; the caller gets the generic
                // failure message.
                InfraEstrutura.Logger.Error(new Exception(erros));
                respostaComando = new RespostaComandoGenerico<string>()
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.AtivarSetorRotaFalha)
                };
            }
            catch (Exception e)
            {
                InfraEstrutura.Logger.Error(e);
                respostaComando = new RespostaComandoGenerico<string>()
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.AtivarSetorRotaFalha)
                };
            }

            // Publishing sits after both catch blocks, so successes and handled failures are both
            // sent; an error from the producer itself is not caught here and reaches the caller.
            using (var queueProducer = Produtor.CreateInstance(TipoMQ.Editor_Rotas))
            {
                // Objeto is itself a JSON string holding the response and the input command, so
                // the event body is JSON nested inside JSON.
                queueProducer.SendMessage(new EventoEditorRotas
												{
													Tipo = ETipoEvento.RotaAtivada,
													Objeto = new { resposta = respostaComando, input = comando }.ToJson()
												}.ToJson());
            }
            // The returned response is the same object that was serialized into the event.
            return respostaComando;
        }

        /// <summary>
        /// Ativa a rota
        /// </summary>
        /// <param name="rotaTemp"></param>
        /// <param name="comando"></param>
        /// <returns></returns>
        private IRespostaComando AtivarRota(SetorRotaTemp rotaTemp, AtivarSetorRotaComando comando)
        {
			// Activates immediately: route data, stretch copy and temporary-row deletion all
			// commit or roll back together on one Dapper transaction.
			IRespostaComando respostaComando;
			// The connection is opened explicitly and disposed when the using block ends, after
			// commit or rollback.
			using (var connection = _repositoryDapper.Connection)
			{
                connection.Open();
				var transaction = connection.BeginTransaction();
				try
				{
                    // CodigoUsuario.Value throws if the command has no user, which rolls back
                    // before any other step runs.
                    AtualizarDadosRota(rotaTemp, connection, transaction, comando.CodigoUsuario.Value);

                    // comando.Codigo is the temporary route code; the temporary child rows are
                    // read from and deleted under it.
                    AtualizarTrechosPontosEPacmans(comando.Codigo, rotaTemp.CodigoNovaRota.Value, connection, transaction);

                    // The temporary header row is removed only after its stretches, points and
                    // hourly rows were copied and deleted.
                    connection.Execute(string.Format("DELETE FROM ROTAS_TEMP WHERE CODIGO = {0}", rotaTemp.Codigo), null, transaction);

                    // Commit comes before the background task, so the task reads the newly copied
                    // stretches from committed data.
                    transaction.Commit();

                    // The task is started and never awaited, so the response does not wait for it
                    // and exceptions inside it are not seen here.
                    if (rotaTemp.CodigoNovaRota != null)
                    {
                        // LongRunning hints the scheduler to use a dedicated thread, because the
                        // task runs many queries and one update per stretch.
                        var task = new Task(() => AtualizarDistanciaTrechosRota(rotaTemp.CodigoNovaRota.Value), TaskCreationOptions.LongRunning);
                        task.Start();
                    }

                    // Resposta "Ativa" tells the caller the route is now active, matching the
                    // value AtivarRotaInativa returns.
                    respostaComando = new RespostaComandoGenerico<string>()
                    {
                        IsSucesso = true,
                        Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.AtivarSetorRotaSucesso),
                        Resposta = "Ativa"
                    };
                }
                catch (Exception exRollback)
                {
                    //Apenas para logar o stack trace antes de perder o escopo da exception
                    Logger.LogError(exRollback);
                    // After rollback the exception is rethrown, so ExecutarComando's general catch
                    // turns it into the failure response.
                    transaction.Rollback();
                    throw;
                }
			}

            // Only reached when commit succeeded, since every failure above is rethrown.
            return respostaComando;
        }

        /// <summary>
        /// Atualiza a rota cópia com os pontos e trechos da rota editada e deleta os trechos, pontos e horários temporários
        /// </summary>
        /// <param name="codigo"></param>
        /// <param name="codigoNovaRota"></param>
        /// <param name="connection"></param>
        /// <param name="transaction"></param>
        private void AtualizarTrechosPontosEPacmans(int codigo, int codigoNovaRota, IDbConnection connection,
                                                    IDbTransaction transaction)
        {
            // Order matters: copying stretches and relinking pacmans both read ROTAS_TRECHOS_TMP,
            // so the temporary rows may only be deleted after both calls.
            SalvarTrechos(codigoNovaRota, codigo, connection, transaction);
            AtualizarPacmans(codigoNovaRota, connection, transaction);
            // These three deletes clear the temporary route's stretches, points and hourly rows
            // inside the same transaction.
            connection.Execute(string.Format("DELETE FROM ROTAS_TRECHOS_TMP WHERE CODIGO_ROTA_TMP = {0}", codigo), null, transaction);
            connection.Execute(string.Format("DELETE FROM ROTAS_PONTOS_TMP WHERE CODIGO_ROTA_TMP = {0}", codigo), null, transaction);
            connection.Execute(string.Format("DELETE FROM SETORES_ROTAS_HORARIOS_TEMP WHERE CODIGOROTA_TEMP = {0}", codigo), null, transaction);
        }

        /// <summary>
        /// Relaciona o trecho da rota destino no Pacman da rota temporária
        /// </summary>
        /// <param name="codigoNovaRota"></param>
        /// <param name="connection"></param>
        /// <param name="transaction"></param>
        private void AtualizarPacmans(int codigoNovaRota, IDbConnection connection, IDbTransaction transaction)
        {
            // The Firebird EXECUTE BLOCK walks the new route's pacman rows in sequence order. Each
            // row's CODIGOTRECHO still holds a temporary stretch code. The block reads that
            // stretch's PT_INICIO and PT_FIM and finds the new-route stretch with the same pair.
            // Example: pacman points to temporary stretch 55 spanning points 3 to 9, the copied
            // stretch spanning 3 to 9 has code 812, and the row is updated to 812. The variables
            // are reset on each pass because a SELECT INTO that finds no row keeps the previous
            // values. A row with no match stays unchanged.
            var query = string.Format(
                      @"EXECUTE BLOCK AS 
                         DECLARE CODIGOPACMAN DM_INTEIRO;
                         DECLARE CODIGOTRECHOTEMP DM_INTEIRO;
                         DECLARE CODIGOTRECHO DM_INTEIRO;
                         DECLARE PTFIM DM_INTEIRO;
                         DECLARE PTINICIO DM_INTEIRO;
                         BEGIN
                            FOR 
                                SELECT CODIGO, CODIGOTRECHO 
                                FROM SETORES_ROTAS_PACMAN 
                                WHERE CODIGOROTA = {0}
                                ORDER BY SEQUENCIA
                                INTO :CODIGOPACMAN, :CODIGOTRECHOTEMP
                            DO
                            BEGIN
                                PTINICIO = NULL;
                                PTFIM = NULL;
                                CODIGOTRECHO = NULL;
                                SELECT PT_INICIO, PT_FIM 
                                FROM ROTAS_TRECHOS_TMP 
                                WHERE CODIGO = :CODIGOTRECHOTEMP
                                INTO :PTINICIO, :PTFIM;

                                IF (:PTINICIO IS NOT NULL AND :PTFIM IS NOT NULL) THEN
                                BEGIN
                                    SELECT CODIGO 
                                    FROM SETORES_ROTAS_TRECHOS 
                                    WHERE PT_INICIO = :PTINICIO AND PT_FIM = :PTFIM AND CODIGOROTA = {1}
                                    INTO :CODIGOTRECHO;

                                    IF (:CODIGOTRECHO IS NOT NULL) THEN
                                    BEGIN
                                        UPDATE SETORES_ROTAS_PACMAN SET CODIGOTRECHO = :CODIGOTRECHO WHERE CODIGO = :CODIGOPACMAN;
                                    END
                                END
                            END
                         END", codigoNovaRota, codigoNovaRota);
            // Runs on the caller's connection and transaction, so a failure here undoes the
            // stretch copy as well.
            connection.Execute(query, null, transaction);
        }


        /// <summary>
        /// Salva os trechos na nova rota
        /// </summary>
        /// <param name="codigo"></param>
        /// <param name="codigoNovaRota"></param>
        /// <param name="connection"></param>
        /// <param name="transaction"></param>
        private void SalvarTrechos(int codigoNovaRota, int codigo, IDbConnection connection, IDbTransaction transaction)
        {
            // Placeholders 0, 3 and 5 take the temporary route code and 1, 2 and 4 the new route
            // code. Each temporary stretch is inserted into the new route, with TIPO mapped c to
            // DS, d to DN and anything else to DM. RETURNING yields the new stretch code, which is
            // used to copy that stretch's hourly speed rows and its points. A point is copied when
            // its sequence lies between PT_INICIO and PT_FIM inclusive, so a point shared at a
            // boundary is copied into both stretches. For example, with stretches 0 to 4 and 4 to
            // 8, point 4 appears under each.
            var querySetoresRotasTrechos =
                      string.Format(@"EXECUTE BLOCK AS 
                         DECLARE CODIGOTRECHO_TEMP DM_INTEIRO;
                         DECLARE CODIGOTRECHO DM_INTEIRO;
                         DECLARE PT_INICIO DM_INTEIRO;
                         DECLARE PT_FIM DM_INTEIRO;
                         BEGIN 
                            FOR 
                                SELECT CODIGO, PT_INICIO, PT_FIM 
                                FROM ROTAS_TRECHOS_TMP 
                                WHERE CODIGO_ROTA_TMP = {0}
                                INTO :CODIGOTRECHO_TEMP, :PT_INICIO, :PT_FIM
                            DO
                            BEGIN
                                INSERT INTO SETORES_ROTAS_TRECHOS (CODIGOROTA, SEQUENCIA, DISTANCIA, INSTRUCAO, PACMAN_ATIVO, PT_FIM, PT_INICIO, RUA, TIPO, 
                                    TRANSVERSAL_FIM, TRANSVERSAL_INICIO, DENTRO_SETOR, CODIGO_INSTRUCAO)
                                SELECT {1}, SEQUENCIA, DISTANCIA, INSTRUCAO, PACMAN_ATIVO, PT_FIM, PT_INICIO, RUA, 
                                    CASE TIPO
                                       WHEN 'c' THEN 'DS'
                                       WHEN 'd' THEN 'DN'
                                       ELSE 'DM'
                                     END, 
                                    TRANSVERSAL_FIM, TRANSVERSAL_INICIO, DENTRO_SETOR, CODIGO_INSTRUCAO
                                FROM ROTAS_TRECHOS_TMP
                                WHERE CODIGO = :CODIGOTRECHO_TEMP
                                RETURNING CODIGO INTO :CODIGOTRECHO;

                                INSERT INTO SETORES_ROTAS_HORARIOS (CODIGOROTA, CODIGOTRECHO, DIA_SEMANA, HORA, VEL_MEDIA)
                                SELECT {2}, :CODIGOTRECHO, DIA_SEMANA, HORA, VEL_MEDIA 
                                FROM SETORES_ROTAS_HORARIOS_TEMP 
                                WHERE CODIGOROTA_TEMP = {3} AND CODIGOTRECHO_TEMP = :CODIGOTRECHO_TEMP;

                                INSERT INTO SETORES_ROTAS_TRECHOS_PONTOS (CODIGOTRECHO, CODIGOROTA, LATITUDE, LONGITUDE, SEQUENCIA)
                                SELECT :CODIGOTRECHO, {4}, LATITUDE, LONGITUDE, SEQUENCIA 
                                FROM ROTAS_PONTOS_TMP 
                                WHERE CODIGO_ROTA_TMP = {5}
                                AND SEQUENCIA BETWEEN :PT_INICIO AND :PT_FIM;
                            END
                         END", codigo, codigoNovaRota, codigoNovaRota, codigo, codigoNovaRota, codigo);

            // No parameters are passed; all values are already formatted into the SQL text.
            connection.Execute(querySetoresRotasTrechos, null, transaction);
        }

        /// <summary>
        /// Atualiza a rota com os dados da rota temporária, inativa a rota ativa anterior se houver
        /// </summary>
        /// <param name="rotaTemp"></param>
        /// <param name="connection"></param>
        /// <param name="transaction"></param>
        private void AtualizarDadosRota(SetorRotaTemp rotaTemp, IDbConnection connection, IDbTransaction transaction, int codigoUsuario)
        {
            //seta latitude/longitude do setor de acordo com os pontos da rota
            if (rotaTemp.CodigoSetorTemp.HasValue)
            {
                // The setor coordinates are recomputed by a stored procedure that runs through the
                // entity repository, not through the Dapper connection and transaction.
                var parametros = new Dictionary<string, object>
                {
                    { "CODIGO_SETOR_TEMP", rotaTemp.CodigoSetorTemp.Value }
                };
                Repositorio.ExecutarProcedure<int>("PROC_ALTERAR_COORDENADAS_SETOR", parametros);
            }

            // The destination entity is only read here; its cleaned names are written by the SQL
            // update below, not by SaveChanges.
            var rotaDestino = Repositorio.CarregarPorCodigo<SetorRota>(rotaTemp.CodigoNovaRota.Value);
            // Every "_CLONE" is removed first, and then the name is cut at the first "_ESTUDO".
            // Example: "Centro_CLONE_ESTUDO2" becomes "Centro_ESTUDO2" and then "Centro".
            rotaDestino.Apelido = rotaDestino.Apelido.Replace("_CLONE", string.Empty);
            rotaDestino.Descricao = rotaDestino.Descricao.Replace("_CLONE", string.Empty);

            rotaDestino.Apelido = rotaDestino.Apelido.Split(new[] { "_ESTUDO" }, StringSplitOptions.None)[0];
            rotaDestino.Descricao = rotaDestino.Descricao.Split(new[] { "_ESTUDO" }, StringSplitOptions.None)[0];

            // When the temporary route replaced an active route, that route is marked inactive and
            // deleted, and its non-deleted driver assignments move to the new route.
            if (rotaTemp.CodigoRotaAtiva != null)
            {
                connection.Execute(string.Format("UPDATE SETORES_ROTAS SET ATIVO = 'F', APAGADO = 'T' WHERE CODIGO = {0}", rotaTemp.CodigoRotaAtiva.Value), null, transaction);
                connection.Execute(string.Format(@"UPDATE SETORES_MOTORISTAS SET CODIGOROTA = {0} 
                                      WHERE CODIGOROTA = {1} AND APAGADO = 'F'", rotaTemp.CodigoNovaRota.Value, rotaTemp.CodigoRotaAtiva.Value), null, transaction);
            }

            // Apelido and Descricao are Dapper parameters. The current time is formatted into the
            // text, with DATAHORA_ULT_ATIVACAO including the time and DATA_ATIVACAO holding the
            // date only.
            var sql = string.Format(@"UPDATE SETORES_ROTAS SET ATIVO = 'T', APAGADO = 'F', APELIDO = @Apelido, DESCRICAO = @Descricao, 
                         DATAHORA_ULT_ATIVACAO = '{0:yyyy-MM-dd HH:mm:ss}', DATA_ATIVACAO = '{1:yyyy-MM-dd}', CODIGO_USUARIO_ATIVACAO = {2}
                         WHERE CODIGO = {3}", DateTime.Now, DateTime.Now, codigoUsuario, rotaTemp.CodigoNovaRota);
            // Apostrophes are stripped from both names before they are bound.
            connection.Execute(sql, new { Apelido = rotaDestino.Apelido.Replace("'", ""), Descricao = rotaDestino.Descricao.Replace("'", "") }, transaction);
        }

        /// <summary>
        /// Schedules a future activation by storing the date on the inactive destination route; the
        /// temporary route and its rows remain in place.
        /// </summary>
        private IRespostaComando AgendarAtivacao(int? codigoNovaRota, AtivarSetorRotaComando comando)
        {
            // A missing destination code returns the generic failure without touching any data.
            if (codigoNovaRota == null)
                return new RespostaComandoGenerico<string>()
                {
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.AtivarSetorRotaFalha),
                    IsSucesso = false
                };

            // Unlike immediate activation, only "_CLONE" is removed here; an "_ESTUDO" suffix is
            // kept.
            var rotaDestino = base.Repositorio.CarregarPorCodigo<SetorRota>(codigoNovaRota.Value);
            rotaDestino.Ativo = "F";
            rotaDestino.DataAtivacao = comando.DataAgendamento.Value;
            rotaDestino.Apelido = rotaDestino.Apelido.Replace("_CLONE", string.Empty);
            rotaDestino.Descricao = rotaDestino.Descricao.Replace("_CLONE", string.Empty);
            rotaDestino.CodigoUsuarioAtivacao = comando.CodigoUsuario;

            // The entity is marked as updated and then saved in the base context.
            base.Repositorio.Atualizar(rotaDestino);
            base.Repositorio.SaveChanges();

            return new RespostaComandoGenerico<string>()
            {
                Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.AgendarAtivarSetorRotaSucesso),
                IsSucesso = true,
                Resposta = string.Empty
            };
        }

        /// <summary>
        /// Clears a pending schedule: the destination route stays inactive, DataAtivacao becomes
        /// null and "_CLONE" is removed from its names.
        /// </summary>
        private IRespostaComando CancelarAgendamento(int codigoNovaRota)
        {
            var rotaRet = base.Repositorio.CarregarPorCodigo<SetorRota>(codigoNovaRota);
            rotaRet.Ativo = "F";
            rotaRet.DataAtivacao = null;
            rotaRet.Apelido = rotaRet.Apelido.Replace("_CLONE", string.Empty);
            rotaRet.Descricao = rotaRet.Descricao.Replace("_CLONE", string.Empty);

            base.Repositorio.Atualizar(rotaRet);
            base.Repositorio.SaveChanges();

            return new RespostaComandoGenerico<string>()
            {
                Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.CancelarAgendarAtivarSetorRotaSucesso),
                IsSucesso = true,
                Resposta = string.Empty
            };
        }

        /// <summary>
        /// Applies the command directly to a SetorRota. A future date stores the schedule and keeps
        /// the route inactive. Today or earlier activates it and records that date, not the current
        /// time, as the last activation. A null date deactivates an active route, or only clears
        /// the schedule of one that is already inactive.
        /// </summary>
        private IRespostaComando AtivarRotaInativa(AtivarSetorRotaComando comando)
        {
            string mensagem;
            var rotaRetInativa = base.Repositorio.CarregarPorCodigo<SetorRota>(comando.Codigo);

            if (comando.DataAgendamento != null)
            {
                if (comando.DataAgendamento.Value.Date > DateTime.Now.Date)
                {
                    rotaRetInativa.Ativo = "F";
                    mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.AgendarAtivarSetorRotaSucesso);
                }
                else
                {
                    rotaRetInativa.Ativo = "T";
                    rotaRetInativa.DataHoraUltimaAtivacao = comando.DataAgendamento.Value;
                    rotaRetInativa.CodigoUsuarioAtivacao = comando.CodigoUsuario;
                    mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.AtivarSetorRotaSucesso);
                }

                rotaRetInativa.DataAtivacao = comando.DataAgendamento.Value;
            }
            else
            {
                // A route that is already inactive gets the cancel-schedule message, since the
                // only change is clearing DataAtivacao.
                if (rotaRetInativa.Ativo == "F")
                    mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.CancelarAgendarAtivarSetorRotaSucesso);
                else
                {
                    rotaRetInativa.Ativo = "F";
                    mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.InativarSetorRotaSucesso);
                }

                rotaRetInativa.DataAtivacao = null;
            }

            // Names are cleaned on every branch, including deactivation.
            rotaRetInativa.Apelido = rotaRetInativa.Apelido.Replace("_CLONE", string.Empty);
            rotaRetInativa.Descricao = rotaRetInativa.Descricao.Replace("_CLONE", string.Empty);

            base.Repositorio.Atualizar(rotaRetInativa);
            base.Repositorio.SaveChanges();

            // Resposta is "Ativa" only when the saved entity ended up active.
            return new RespostaComandoGenerico<string>()
            {
                Mensagem = mensagem,
                IsSucesso = true,
                Resposta = rotaRetInativa.Ativo.Equals("T") ? "Ativa" : string.Empty
            };
        }

        //pra corrigir bug dos trechos
        private void AtualizarDistanciaTrechosRota(int codigoRota)
        {
            // Selects stretches of the route whose stored distance is zero, negative or above
            // 10000, with one row per point, ordered by stretch sequence.
            var sql = string.Format(@"SELECT SRT.CODIGO, SRT.DISTANCIA, 
                            SRTP.CODIGO, SRTP.LATITUDE, SRTP.LONGITUDE, SRTP.SEQUENCIA
                         FROM SETORES_ROTAS_TRECHOS SRT 
                         JOIN SETORES_ROTAS_TRECHOS_PONTOS SRTP ON SRTP.CODIGOTRECHO = SRT.CODIGO
                         WHERE SRT.CODIGOROTA = {0} AND (SRT.DISTANCIA <= 0 OR SRT.DISTANCIA > 10000)
                         ORDER BY SRT.SEQUENCIA;", codigoRota);

            // splitOn "CODIGO" starts the point object at the second CODIGO column. Each result
            // row yields its own stretch object holding a single point, which is why the rows are
            // grouped by stretch code below.
            var result = _repositoryDapper.GetList<SetorRotaTrecho, SetorRotaTrechoPonto>(sql, (trecho, ponto) =>
            {
                if (trecho.SetorRotaTrechoPonto == null)
                    trecho.SetorRotaTrechoPonto = new List<SetorRotaTrechoPonto>();

                trecho.SetorRotaTrechoPonto.Add(ponto);
                return trecho;
            }, null, "CODIGO");

            
            // A null result means nothing is recalculated.
            if (result != null)
            {
                // Regroups the per-row objects into one stretch per code that carries all of its
                // points and the stored distance.
                var trechos = result.GroupBy(x => x.Codigo).Select(x =>
                    new SetorRotaTrecho()
                    {
                        Codigo = x.Key,
                        Distancia = x.FirstOrDefault().Distancia,
                        SetorRotaTrechoPonto = x.SelectMany(y => y.SetorRotaTrechoPonto).ToList()
                    }
                );
                foreach (var trecho in trechos)
                {
                    // This repeats the query's range filter on the grouped stretches.
                    if (trecho.Distancia <= 0 || trecho.Distancia > 10000)
                    {
                        var distanciaAntiga = trecho.Distancia;
                        trecho.Distancia = CalcularDistanciaTotalTrecho(trecho.SetorRotaTrechoPonto);
                        // Writes only when the value changed and the new distance is between 0 and
                        // 100000 exclusive. Example: stored 0 and computed 2350 is written; a
                        // stretch with one point computes 0 and is skipped. Each update runs
                        // alone, outside any transaction.
                        if (distanciaAntiga != trecho.Distancia && trecho.Distancia > 0 && trecho.Distancia < 100000)
                            _repositoryDapper.Execute(string.Format("UPDATE SETORES_ROTAS_TRECHOS SET DISTANCIA = {0} WHERE CODIGO = {1};", trecho.Distancia, trecho.Codigo));
                    }
                }
            }
        }

        /// <summary>
        /// Adds the distance from each point to the point whose sequence is exactly one higher; a
        /// gap in the sequence drops that segment. Example: sequences 4, 5 and 6 give two segments,
        /// while sequences 4 and 6 give 0.
        /// </summary>
        private int CalcularDistanciaTotalTrecho(IEnumerable<SetorRotaTrechoPonto> pontos)
        {
            double distancia = 0;

            foreach (var ponto in pontos)
            {
                // The lookup scans the whole list for each point, so the cost grows with the
                // square of the point count.
                var pontoFinalSegmentoDaRota = pontos.FirstOrDefault(x => x.Sequencia == ponto.Sequencia + 1);
                if (pontoFinalSegmentoDaRota != null)
                    distancia += GetDistanciaEntrePontos(ponto, pontoFinalSegmentoDaRota);
            }

            // Rounds half away from zero before truncating to int; for example, 12.5 becomes 13.
            return (int)Math.Round(distancia, MidpointRounding.AwayFromZero);

        }

        /// <summary>
        /// The start and end coordinates are passed to Util.DistanciaGPS.LeiCosenos. A point with
        /// null latitude or longitude throws InvalidOperationException, which ends the background
        /// recalculation.
        /// </summary>
        private double GetDistanciaEntrePontos(SetorRotaTrechoPonto pontoInicialSegmentoPacman, SetorRotaTrechoPonto pontoFinalSegmentoPacman)
        {
            return Util.DistanciaGPS.LeiCosenos(pontoInicialSegmentoPacman.Latitude.Value,
                pontoInicialSegmentoPacman.Longitude.Value,
                pontoFinalSegmentoPacman.Latitude.Value,
                pontoFinalSegmentoPacman.Longitude.Value);
        }

        #endregion
    }
}
