/*
 * Saves step 1 of editing a temporary route, replacing its stored points and segments.
 * ExecutarComando checks that the temporary route exists, then on one Dapper connection and
 * transaction deletes the route's schedules, segments and points, updates its state and, if points
 * were sent, rebuilds them. AdicionarPontos turns the ordered point list into point rows and
 * groups consecutive points into segments. SalvarPontosBanco and SalvarTrechosBanco write those
 * rows as batched INSERT statements inside EXECUTE BLOCK statements. Any failure rolls back the
 * transaction, and the caller gets a failure response instead of an exception.
 */
using Contexto.EditorRotas.DB;
using Contexto.EditorRotas.Entidades;
using Dapper;
using Dominio.EditorRotas.Comandos.ManipuladorComandos.Modelo;
using Dominio.EditorRotas.ObjetoValor;
using Dominio.Geral.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using Enumeradores = Dominio.EditorRotas.Enumeradores;

namespace Dominio.EditorRotas.Comandos.ManipuladorComandos
{
    /// <summary>
    /// Command handler for SalvarEtapa1Comando; the base class receives a transactional repository
    /// setting with Serializable isolation.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class SalvarEtapa1ManipulacaoComando : ManipuladorComandoGenerico<SalvarEtapa1Comando, ContextoEditorRotas>
    {
        /// <summary>
        /// The connection taken from this repository is disposed by the using block in
        /// ExecutarComando.
        /// </summary>
        private readonly IRepositoryDapper _repositoryDapper;

        public SalvarEtapa1ManipulacaoComando(
            IContextoComandoDominio<ContextoEditorRotas> contexto,
            IRepositoryDapper repositoryDapper
        ) : base(contexto,
                 RepositorioTipoComandoTransacao.Sim,
                 System.Transactions.IsolationLevel.Serializable)
        {
            _repositoryDapper = repositoryDapper;
        }

        /// <summary>
        /// Returns a failure response, never an exception: errors from inside the transaction are
        /// logged, rolled back, rethrown and then caught again by the outer handlers.
        /// </summary>
        public override IRespostaComando ExecutarComando(SalvarEtapa1Comando comando)
        {
            try
            {
                var rota = this.Repositorio.CarregarPorCodigo<SetorRotaTemp>(comando.codigoRota);
                // A missing temporary route ends the command here, before any connection is opened
                // or any row is touched.
                if (rota == null)
                {
                    return new RespostaComandoGenerico<string>()
                    {
                        IsSucesso = false,
                        Mensagem = Enumeradores.EMensagensRetornoSetorRota.NaoEPossivelSalvarRotaNaoFoiClonada.ReadXML(),
                        Resposta = null
                    };
                }

                using (var connection = _repositoryDapper.Connection)
                {
                    connection.Open();
                    // Every Execute below passes this transaction, so the deletes, the state
                    // update and the inserts commit or roll back together.
                    var transaction = connection.BeginTransaction();
                    try
                    {
                        // Clears all schedules, segments and points of the route in one round
                        // trip, so the rows written afterwards fully replace the old ones.
                        string deleteSQL = string.Format(
                            $@"EXECUTE BLOCK AS BEGIN
                                        DELETE FROM SETORES_ROTAS_HORARIOS_TEMP H WHERE H.CODIGOROTA_TEMP = {comando.codigoRota};
                                        DELETE FROM ROTAS_TRECHOS_TMP R WHERE R.CODIGO_ROTA_TMP = {comando.codigoRota};
                                        DELETE FROM ROTAS_PONTOS_TMP P WHERE P.CODIGO_ROTA_TMP = {comando.codigoRota};
                                     END");
                        connection.Execute(deleteSQL, null, transaction);

                        string updateSQL = "UPDATE ROTAS_TEMP SET ESTADO = @estado WHERE CODIGO = @codigoRota";
                        connection.Execute(updateSQL, new { estado = comando.estado, codigoRota = comando.codigoRota }, transaction);

                        // With no points, the route keeps its new state but ends with no points or
                        // segments, because the deletes above still commit.
                        List<PontosTrecho> pontos = comando.pontos.ToList();
                        if (pontos.Any())
                            AdicionarPontos(comando.codigoRota, pontos, connection, transaction);

                        transaction.Commit();

                        return new RespostaComandoGenerico<string>()
                        {
                            IsSucesso = true,
                            Mensagem = Enumeradores.EMensagensRetornoSetorRota.SalvoRotaComSucesso.ReadXML(),
                            Resposta = null
                        };
                    }
                    catch (Exception ex)
                    {
                        this.Logger.LogError(ex);
                        transaction.Rollback();
                        // The rethrow is caught by the outer catch (Exception), which logs it
                        // again and returns ErroAoSalvarRota.
                        throw ex;
                    }
                }
            }
            catch(System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string errorMessages = string.Empty;

                // Each entity's header replaces the text built so far, so the logged message holds
                // only the last entity and its property errors.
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
                    Mensagem = Enumeradores.EMensagensRetornoSetorRota.ErroAoSalvarRota.ReadXML()
                };
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return new RespostaComandoGenerico<string>()
                {
                    IsSucesso = false,
                    Mensagem = Enumeradores.EMensagensRetornoSetorRota.ErroAoSalvarRota.ReadXML()
                };
            }
        }

        /// <summary>
        /// Builds point rows and segment rows from the ordered points and saves them, points first.
        /// The first point only opens the route and is removed from the list. A new segment starts
        /// whenever Trecho changes or is null. Segment ends PtInicio and PtFim are point sequence
        /// numbers, so consecutive segments share their boundary point.
        /// </summary>
        private void AdicionarPontos(int codigoRota, List<PontosTrecho> pontos, IDbConnection connection, IDbTransaction transaction)
        {
            var listPontosTrechos = new List<SetorRotaTrechoPontoTemp>();
            var listTrechos = new List<SetorRotaTrechoTemp>();
            int sequenciaTrecho = 1;
            int indexTrecho = 0;
            int sequenciaPonto = 1;
            // Captured before the first point is removed; SalvarTrechosBanco reads it as a list
            // that still holds the first point.
            IList<PontosTrecho> tiposTrechos = pontos.Clone();

            PontosTrecho primeiro = pontos[0];
            listPontosTrechos.Add(AdicionarPonto(primeiro, sequenciaPonto++, codigoRota));
            pontos.Remove(primeiro);

            // Built after the first point is removed, so position k holds the instruction of the
            // point with sequence k+2.
            var instrucoesTrechos = pontos.Select(c => c.Instrucao).ToList();

            SetorRotaTrechoTemp trecho = null;
            SetorRotaTrechoTemp trechoAdd = null;
            int? trechoAtual = null;
            int distanciaTrecho = 0;
            foreach (PontosTrecho item in pontos)
            {
                // A null Trecho always opens a new segment, so consecutive points without a Trecho
                // each get a segment of their own.
                if (item.Trecho != trechoAtual || item.Trecho == null)
                {
                    if (trecho != null)
                    {
                        // The finished segment is stored as a copy carrying its end point and
                        // summed distance; trecho is then replaced by a new object.
                        trechoAdd = (SetorRotaTrechoTemp)trecho.Clone();
                        trechoAdd.PtFim = sequenciaTrecho;
                        trechoAdd.Distancia = distanciaTrecho;
                        listTrechos.Add(trechoAdd);
                    }

                    // Gives the null group a substitute key for trechoAtual, so the next point is
                    // compared against a value and not against null.
                    if (item.Trecho == null)
                        item.Trecho = 9999 + indexTrecho;

                    trechoAtual = item.Trecho;
                    // After the post-increment, indexTrecho is the 1-based segment number.
                    // MappingObjeto overwrites item.Trecho with it and also uses it as
                    // trecho.Sequencia.
                    item.Trecho = indexTrecho++;

                    trecho = new SetorRotaTrechoTemp()
                    {
                        PtInicio = sequenciaTrecho++,
                    };

                    // Example: for points p0, p1 (Trecho 5), p2 (5) and p3 (7), the first segment
                    // runs from PtInicio 1 to PtFim 3 with distance p1+p2, and the second from 3
                    // to 4 with distance p3.
                    distanciaTrecho = item.Distancia;

                    MappingObjeto(item, trecho, codigoRota, indexTrecho);

                    listPontosTrechos.Add(AdicionarPonto(item, sequenciaPonto++, codigoRota));
                }
                else
                {
                    // Each further point of the same segment moves its end one point forward, adds
                    // its distance, and remaps the segment fields, so the segment keeps the last
                    // point's street and type.
                    sequenciaTrecho++;
                    distanciaTrecho += item.Distancia;
                    MappingObjeto(item, trecho, codigoRota, indexTrecho);
                    listPontosTrechos.Add(AdicionarPonto(item, sequenciaPonto++, codigoRota));
                }
            }

            // Closes the last open segment. A single-point route never opens one, so it gets no
            // segment rows.
            if (trecho != null)
            {
                trechoAdd = (SetorRotaTrechoTemp)trecho.Clone();
                trechoAdd.PtFim = sequenciaTrecho;
                trechoAdd.Distancia = distanciaTrecho;
                trechoAdd.Tipo = String.IsNullOrWhiteSpace(pontos.Last().Tipo) ? ValidaTipo(pontos.Last().Tipo) : trechoAdd.Tipo;
                trechoAdd.Instrucao = pontos != null ? pontos.LastOrDefault().Instrucao.ToString() : null;
                listTrechos.Add(trechoAdd);
            }

            // Points are written before segments, whose PtInicio and PtFim refer to point
            // sequences.
            SalvarPontosBanco(listPontosTrechos, codigoRota, connection, transaction);

            SalvarTrechosBanco(listTrechos, codigoRota, tiposTrechos, instrucoesTrechos, connection, transaction);
        }

        private void SalvarTrechosBanco(List<SetorRotaTrechoTemp> trechos, int codigoRota, IList<PontosTrecho> tipoTrechos, List<int> instrucoes, IDbConnection connection, IDbTransaction transaction)
        {
            List<String> sqlTrechos = new List<string>();

            trechos.ForEach(x =>
            {
                // PtFim-1 selects the segment's last point; for PtFim 3 that is the third point in
                // the original list.
                string tipo = x.PtFim.HasValue ? tipoTrechos[x.PtFim.Value - 1]?.Tipo : null;

                // Tipo is recomputed from that last point, replacing any value set during
                // grouping.
                x.Tipo = ValidaTipo(!String.IsNullOrEmpty(tipo) ? tipo : null);
                x.Rua = string.Empty;
                x.TransversalInicio = string.Empty;
                x.TransversalFim = string.Empty;
                x.PossuiGeocode = "F";
                // instrucoes excludes the first point, so the segment's last point is read at
                // PtFim-2. A segment with no PtFim gets the literal NULL.
                x.Instrucao = x.PtFim.HasValue ? string.Format("'{0}'", instrucoes[x.PtFim.Value - 2]) : "NULL";

                // Single quotes are doubled so the value stays inside the quoted SQL literal.
                string pacmanAtivo = x.PacmanAtivo?.Replace("'", "''");

                // Instrucao is inserted unquoted because it already holds either a quoted value or
                // the NULL keyword.
                sqlTrechos.Add(string.Format(
                    @"INSERT INTO ROTAS_TRECHOS_TMP (CODIGO_ROTA_TMP, POSSUI_GEOCODE, SEQUENCIA, DISTANCIA, INSTRUCAO, PACMAN_ATIVO,
                                    PT_FIM, PT_INICIO, RUA, TIPO, TRANSVERSAL_FIM, TRANSVERSAL_INICIO, CODIGO_IMAGEM, DENTRO_SETOR, CODIGO_INSTRUCAO)
                                  VALUES ({0}, 'F', {1}, {2}, {3}, '{4}', {5}, {6},
                                    '', '{7}', '', '', {8}, '{9}', NULL);",
                    codigoRota, x.Sequencia, x.Distancia, x.Instrucao, pacmanAtivo, x.PtFim, x.PtInicio, x.Tipo, x.CodigoImagem, x.DentroSetor));
            });

            // Sends at most 100 segment inserts per EXECUTE BLOCK; an empty list sends nothing.
            var splited = SplitList(sqlTrechos, 100);

            foreach (List<string> list in splited)
            {
                string trechosSQL = "EXECUTE BLOCK AS BEGIN " + string.Join(String.Empty, list) + " END";
                connection.Execute(trechosSQL, null, transaction);
            }
        }

        private void SalvarPontosBanco(List<SetorRotaTrechoPontoTemp> pontosRota, int codigoRota, IDbConnection connection, IDbTransaction transaction)
        {
            List<String> sqlPontos = new List<string>();

            foreach (var item in pontosRota)
                sqlPontos.Add(string.Format(
                    $@"INSERT INTO ROTAS_PONTOS_TMP (CODIGO_ROTA_TMP, LATITUDE, LONGITUDE, SEQUENCIA)
                                 VALUES ({codigoRota}, {item.Latitude}, {item.Longitude}, {item.Sequencia});"));

            // Points are batched 200 per EXECUTE BLOCK; for example, 450 points run as blocks of
            // 200, 200 and 50.
            var splited = SplitList(sqlPontos, 200);

            foreach (List<string> list in splited)
            {
                string pontosSQL = "EXECUTE BLOCK AS BEGIN " + string.Join(String.Empty, list) + " END";
                connection.Execute(pontosSQL, null, transaction);
            }
        }

        /// <summary>
        /// Copies one point's fields onto a segment: empty PacmanAtivo and PossuiGeocode become
        /// "F", and the DentroSetor bool becomes "T" or "F". It also sets item.Trecho and Sequencia
        /// to i.
        /// </summary>
        public void MappingObjeto(PontosTrecho item, SetorRotaTrechoTemp trecho, int codigoRota, int i)
        {
            trecho.CodigoRota = codigoRota;
            trecho.CodigoImagem = 0;
            item.Trecho = i;
            trecho.TransversalInicio = item.TransversalInicio;
            trecho.TransversalFim = item.TransversalFim;
            trecho.Rua = item.Rua;
            trecho.Sequencia = i;
            trecho.Tipo = ValidaTipo(item.Tipo);
            trecho.PacmanAtivo = String.IsNullOrWhiteSpace(item.PacmanAtivo) ? "F" : item.PacmanAtivo;
            trecho.PossuiGeocode = String.IsNullOrWhiteSpace(item.PossuiGeocode) ? "F" : item.PossuiGeocode;
            trecho.DentroSetor = item.DentroSetor ? "T" : "F";
        }

        /// <summary>
        /// Maps a type description of TipoColeta Coleta, Deslocamento or Manual to "c", "d" or "m";
        /// any other value, null included, maps to an empty string.
        /// </summary>
        public string ValidaTipo(string tipo)
        {
            if (tipo == Enumeradores.TipoColeta.Coleta.GetEnumDescription()) return "c";
            else if (tipo == Enumeradores.TipoColeta.Deslocamento.GetEnumDescription()) return "d";
            else if (tipo == Enumeradores.TipoColeta.Manual.GetEnumDescription()) return "m";
            else return "";
        }

        /// <summary>
        /// Builds the row for one point with the sequence supplied by the caller.
        /// </summary>
        public SetorRotaTrechoPontoTemp AdicionarPonto(PontosTrecho ponto, int sequencia, int codigoRota) => new SetorRotaTrechoPontoTemp
        {
            Latitude = ponto.Latitude,
            Longitude = ponto.Longitude,
            Sequencia = sequencia,
            CodigoRota = codigoRota,
        };

        /// <summary>
        /// Cuts the list into consecutive chunks of nSize, keeping order; the last chunk holds the
        /// remainder. nSize must be greater than zero for the loop to advance.
        /// </summary>
        public static List<List<string>> SplitList(List<string> oldList, int nSize = 30)
        {
            var list = new List<List<string>>();

            for (int i = 0; i < oldList.Count; i += nSize)
            {
                list.Add(oldList.GetRange(i, Math.Min(nSize, oldList.Count - i)));
            }

            return list;
        }
    }
}
