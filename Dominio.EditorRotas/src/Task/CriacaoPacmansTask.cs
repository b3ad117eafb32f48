/*
 * Runs as a timer-driven singleton task that finds routes without markers and builds them. run
 * takes the route codes from the query service and calls CriarPacmans for each one while holding
 * the shared _lock. For each route, the points and the segments not of type "d" are loaded in
 * sequence order, and the existing markers of the new route are marked for removal. One marker is
 * placed at the middle of each segment, the temp route is flagged, and everything is saved in one
 * SaveChanges. The route is then published to the geocode queue.
 */
using Contexto.EditorRotas.DB;
using Contexto.EditorRotas.Entidades;
using Dominio.EditorRotas.Contratos.Dados;
using Dominio.EditorRotas.Enumeradores;
using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Tasks;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace Dominio.EditorRotas.Task
{
    public class CriacaoPacmansTask : RastreamentoTask
    {
        /// <summary>
        /// _lock guards both singleton creation and each run, so a run cannot overlap another run
        /// or a CreateInstace call.
        /// </summary>
        public static readonly object _lock = new object();

        /// <summary>
        /// Set only by CreateInstace; Instance returns null until that has been called.
        /// </summary>
        private static CriacaoPacmansTask instance = null;
        private readonly RepositorioComandoDominioGenerico<ContextoEditorRotas> _servicoBD;
        private readonly IEditorRotasConsultaServicoDados _consulta;

        public static CriacaoPacmansTask Instance()
        {
            return instance;
        }

        /// <summary>
        /// The null check happens under _lock, so only one instance is built; the first caller's
        /// arguments win and later arguments are ignored.
        /// </summary>
        public static CriacaoPacmansTask CreateInstace(RepositorioComandoDominioGenerico<ContextoEditorRotas> servicoBD, IEditorRotasConsultaServicoDados consulta)
        {
            lock (_lock)
            {
                if (instance == null)
                {
                    instance = new CriacaoPacmansTask(servicoBD, consulta);
                }

                return instance;
            }
        }

        /// <summary>
        /// Init runs after both fields are assigned, so the timer is configured on a fully built
        /// object.
        /// </summary>
        public CriacaoPacmansTask(RepositorioComandoDominioGenerico<ContextoEditorRotas> servicoBD, IEditorRotasConsultaServicoDados consulta)
        {
            _servicoBD = servicoBD;
            _consulta = consulta;

            Init();
        }

        /// <summary>
        /// A missing key keeps the default 10. A value that does not parse gives 0, because
        /// int.TryParse writes 0 to its out argument on failure. An exception is logged and yields
        /// 10.
        /// </summary>
        private int TempoMinutosIntervaloCriacaoPacmans()
        {
            try
            {
                var minutos = 10;
                var tempo = ConfigurationManager.AppSettings["TempoMinutosIntervaloCriacaoPacmansTask"];
                if (tempo != null)
                {
                    int.TryParse(tempo, out minutos);
                }

                return minutos;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return 10;
            }
        }

        public void Init()
        {
            // The setting is read twice: once as given and once multiplied by 60000, so 10 minutes
            // becomes 600000 in the second argument.
            ConfigurarTimer(TempoMinutosIntervaloCriacaoPacmans(), (60000 * TempoMinutosIntervaloCriacaoPacmans()));
        }

        public override void run(object stateInfo)
        {
            lock (_lock)
            {
                try
                {
                    var rotasList = _consulta.CarregarRotasSemPacmans();

                    if (rotasList != null && rotasList.Any())
                    {
                        foreach (var codigoRota in rotasList)
                        {
                            CriarPacmans(codigoRota);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only errors from loading the route list reach here, because CriarPacmans
                    // catches its own.
                    Logger.Error(ex);
                }
            }
        }

        private void CriarPacmans(int codigoRota)
        {
            try
            {
                var pontosRota = _consulta.CarregarRota(codigoRota, true).ToList();
                if (pontosRota == null || !pontosRota.Any())
                {
                    return;
                }

                #region cria os pacmans

                // Lookups below match on Sequencia, so a segment's PtInicio and PtFim are point
                // sequence numbers.
                pontosRota = pontosRota.OrderBy(x => x.Sequencia).ToList();
                // Segments of type "d" in any letter case are left out; the rest are sorted so
                // that marker numbering follows segment order.
                var trechos = _consulta.CarregarSetorRotaTrechoTemp(codigoRota).Where(x => x.Tipo.ToLower() != "d").OrderBy(x => x.Sequencia).ToList();
                // The new route code comes from the first point; when it is null, no markers are
                // removed or created.
                var codigoNovaRota = pontosRota.FirstOrDefault()?.CodigoNovaRota;
                if (codigoNovaRota != null)
                {
                    // Existing markers for the new route are deleted here and committed with the new
                    // ones below. A rerun therefore replaces the markers instead of duplicating them.
                    var pacmans = _consulta.CarregarPacmans(codigoNovaRota.Value);
                    if (pacmans != null && pacmans.Any())
                    {
                        pacmans.ToList().ForEach(x => _servicoBD.Remover(x));
                    }

                    // Numbering starts at 1 and rises once per segment, including odd segments
                    // skipped with a logged error, so such segments leave a gap in Sequencia.
                    var pacmansCriados = 1;
                    var pacmansNovos = new List<SetorRotaPacman>();
                    foreach (var trecho in trechos)
                    {
                        // A Tipo of exactly "m" gives Manual; any other kept Tipo gives Coleta.
                        var tipoColeta = trecho.Tipo == "m" ? TipoColeta.Manual.Descricao() : TipoColeta.Coleta.Descricao();
                        // Integer division: PtInicio 2 and PtFim 6 give half 2 and middle 4;
                        // PtInicio 3 and PtFim 8 give half 2 and middle 5.
                        var pontoMedioCalculado = (trecho.PtFim - trecho.PtInicio) / 2;
                        var pontoMedio = trecho.PtInicio + pontoMedioCalculado;
                        var classificacao = (trecho.PtFim - trecho.PtInicio) % 2;
                        // An even span has a real point at its middle, while an odd span's middle
                        // falls between two points.
                        if (classificacao == 0)
                        {
                            #region trecho de tamanho par - criando pacman apens em um ponto do pontorota, que está no meio do trecho

                            // The marker takes this point's coordinates directly; for the span 2
                            // to 6 it sits at point 4.
                            var pontoRota = pontosRota.FirstOrDefault(x => x.Sequencia == pontoMedio);
                            if (pontoRota != null)
                            {
                                var pacman = new SetorRotaPacman()
                                {
                                    Ativo = "T",
                                    CodigoRota = pontoRota.CodigoNovaRota.Value,
                                    Latitude = pontoRota.Latitude,
                                    Longitude = pontoRota.Longitude,
                                    Raio = 20,
                                    Sequencia = pacmansCriados,
                                    CodigoTrecho = trecho.Codigo,
                                    Cumprido = "F",
                                    Rua = trecho.Rua,
                                    Tipo = tipoColeta,
                                    TransversalFim = trecho.TransversalFim,
                                    TransversalInicio = trecho.TransversalInicio
                                };
                                pacmansNovos.Add(_servicoBD.Adicionar(pacman));
                            }
                            else
                            {
                                // A missing middle point on an even segment aborts the whole
                                // route. The removals and the markers added so far are undone in
                                // the long-lived context, so no later SaveChanges commits them: the
                                // route keeps its older markers, is not flagged, nothing is queued,
                                // and it stays eligible on the next run.
                                pacmans?.ToList().ForEach(x => _servicoBD.NaoModificado(x));
                                _servicoBD.RemoverRange(pacmansNovos);
                                throw new Exception(string.Format("Não esperado. Rota: {0}. Sequencia: {1}", codigoRota, pontoMedio));
                            }

                            #endregion
                        }
                        else
                        {
                            #region trecho de tamanho impar - calcula pontomedioimpar entre os dois pontosrota do meio do trecho e cria pacman

                            // For the span 3 to 8, the marker goes at the average of the
                            // coordinates of points 5 and 6.
                            var pontoRota = pontosRota.FirstOrDefault(x => x.Sequencia == pontoMedio);
                            var pontoRotaSeguinte = pontosRota.FirstOrDefault(x => x.Sequencia == pontoMedio + 1);
                            if (pontoRota != null && pontoRotaSeguinte != null)
                            {
                                var pacman = new SetorRotaPacman()
                                {
                                    Ativo = "T",
                                    CodigoRota = pontoRota.CodigoNovaRota.Value,
                                    Latitude = (pontoRota.Latitude + pontoRotaSeguinte.Latitude) / 2,
                                    Longitude = (pontoRota.Longitude + pontoRotaSeguinte.Longitude) / 2,
                                    Raio = 20,
                                    Sequencia = pacmansCriados,
                                    CodigoTrecho = trecho.Codigo,
                                    Cumprido = "F",
                                    Rua = trecho.Rua,
                                    Tipo = tipoColeta,
                                    TransversalFim = trecho.TransversalFim,
                                    TransversalInicio = trecho.TransversalInicio
                                };
                                pacmansNovos.Add(_servicoBD.Adicionar(pacman));
                            }
                            else
                            {
                                // Unlike the even case, a missing point here only logs and skips
                                // this segment; the rest of the route carries on.
                                Logger.Error(new Exception(string.Format("Sequência não encontrada. Rota: {0}. Sequencia Inicio: {1}. Sequencia Fim: {2}", codigoRota, trecho.PtInicio, trecho.PtFim)));
                            }

                            #endregion
                        }
                        pacmansCriados++;
                    }
                }

                #endregion

                #region atualiza o setorrotatemp

                // This runs even when codigoNovaRota is null and no marker was created, so such a
                // route is still flagged and sent to geocoding. SaveChanges here also commits the
                // markers removed and added above.
                var rotaTemp = _servicoBD.CarregarPorCodigo<SetorRotaTemp>(codigoRota);
                // A null rotaTemp throws here and is logged below, so nothing is saved or queued
                // for this route.
                rotaTemp.PacmansCriados = "T";
                _servicoBD.Atualizar(rotaTemp);
                _servicoBD.SaveChanges();

                #endregion

                #region processa no geocode

                // The message is queued only after SaveChanges succeeds; if sending fails, the
                // flag and markers are already committed and the error is only logged.
                using (var produtor = Produtor.CreateInstance(TipoMQ.EditorRotas_QueueGeocode))
                {
                    var eventoEditorRotas = new EventoEditorRotas()
                    {
                        Tipo = ETipoEvento.ExecutadoGeocode,
                        Objeto = rotaTemp.ToJson()
                    };
                    // The message body is the event serialized to JSON, with the saved temp route
                    // serialized inside Objeto.
                    produtor.SendMessage(eventoEditorRotas.ToJson());
                } 
                #endregion
            }
            catch (Exception ex)
            {
                // Errors from any step of this route, including the aborted even case, end here,
                // so run moves on to the next route.
                Logger.Error(ex);
            }
        }
    }
}
