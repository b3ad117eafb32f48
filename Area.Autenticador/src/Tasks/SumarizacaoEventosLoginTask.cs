/*
 * Groups raw login events into sessions and saves one EventoLoginSumarizado per session, on every
 * timer tick. run marks the fetched events summarized first. It then splits them per user, per
 * calendar day and per URL, and walks each URL group in order. A session closes when the gap to
 * the next event exceeds the idle time set in configuration. If marking, building or saving fails,
 * the catch sets the events back to Nao and logs the error.
 */
using Contexto.Comum.Entidades;
using Dominio.Autenticador.Contratos.Aplicacao;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using Contexto.Comum.Tipos;

namespace Area.Autenticador.Tasks
{
    public class SumarizacaoEventosLoginTask : RastreamentoTask
    {

        private static object _lock = new object();

        private static SumarizacaoEventosLoginTask instance;

        private IAutenticadorConsultaServico _servico;

        private IAutenticadorComandoServico _servicoComando;

        private SumarizacaoEventosLoginTask(int interval, IAutenticadorConsultaServico servico, IAutenticadorComandoServico servicoComando)
        {
            _servico = servico;
            _servicoComando = servicoComando;
            Interval = interval;
            Init();
        }

        private int Interval { get; set; }

        private void Init()
        {
            try
            {
                // The period is Interval minutes in milliseconds, so 5 gives 300000. Failures are
                // only logged.
                base.ConfigurarTimer(0, (int)new System.TimeSpan(0, Interval, 0).TotalMilliseconds);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private List<EventoLogin> BuscarEventosLoginParaSumarizacao()
        {
            return _servico.BuscarEventosLoginParaSumarizacao().ToList();
        }
        private bool Salvar(List<EventoLoginSumarizado> eventosSumarizados)
        {
            var sucesso = true;
            sucesso = _servicoComando.SalvarEventoLoginSumarizado(eventosSumarizados).Sucesso;
            return sucesso;
        }

        private bool AlterarEventosLoginSumarizados(List<EventoLogin> eventosSumarizados, bool _sumarizado)
        {
            var sucesso = true;
            TiposLogicos sumarizado = TiposLogicos.Nao;
            if (_sumarizado)
                sumarizado = TiposLogicos.Sim;

            eventosSumarizados.ForEach(i => i.Sumarizado = sumarizado);

            sucesso = _servicoComando.AlterarEventosLoginSumarizados(eventosSumarizados).Sucesso;
            return sucesso;
        }

        private int TempoOciosidadeParaLogout()
        {
            try
            {
                int intervalo = 0;
                // A missing key makes ToString throw, and the method returns 2. A value that fails
                // to parse leaves intervalo at 0, so any later next event breaks a session.
                var strIntervalo = ConfigurationManager.AppSettings["TempoOciosidadeParaLogout"].ToString();
                int.TryParse(strIntervalo, out intervalo);
                return intervalo; //Minutos
            }
            catch (Exception ex)
            {
               Logger.Error(ex);
               return 2;
            }
        }

        public static SumarizacaoEventosLoginTask CreateInstance(int interval, IAutenticadorConsultaServico servico, IAutenticadorComandoServico servicoComando)
        {
            lock (_lock)
            {
                // Only the first call constructs the task, and later arguments are ignored.
                // Instance() returns null before that call.
                instance = instance ?? new SumarizacaoEventosLoginTask(interval, servico, servicoComando);
                return instance;
            }
        }

        public static SumarizacaoEventosLoginTask Instance()
        {
            return instance;
        }

        public override void run(object stateInfo)
        {
            List<EventoLogin> eventos = new List<EventoLogin>();
            try
            {
                eventos = BuscarEventosLoginParaSumarizacao();
                List<EventoLoginSumarizado> eventosParaSumarizar = new List<EventoLoginSumarizado>();

                int intervaloLoginLogout = TempoOciosidadeParaLogout();
                bool sucesso = false;
                if (eventos != null && eventos.Any())
                {
                    // If this fails, the exception reaches the catch, which resets the flags to
                    // Nao.
                    sucesso = AlterarEventosLoginSumarizados(eventos, true); //temporariamente fica com sim.
                    if (!sucesso)
                        throw new Exception("Falha ao marcar eventos de login como sumarizados.");
                }

                var usuarios = eventos.Select(s => s.CodigoUsuario).Distinct().ToList(); //Agrupa pro usuario
                usuarios.ForEach(u =>
                {
                    var eventosUsuario = eventos.Where(e => e.CodigoUsuario.Equals(u)).ToList(); //Filtra dos eventos por usuario
                    // Grouping is by DataEvento.Date, so every event in a day group shares
                    // refDate's date. The date test below therefore never breaks a session; only
                    // the idle gap does.
                    var eventosPorDia = eventosUsuario.GroupBy(g => g.DataEvento.Date).ToList();

                    eventosPorDia.ForEach(i =>
                    {
                        EventoLoginSumarizado evento = new EventoLoginSumarizado();
                        DateTime? minDate = null;
                        DateTime? maxDate = null;
                        // refDate is set from the first event of the day group and then moves to
                        // each event that closes a session. url carries the last URL seen across
                        // URL groups.
                        DateTime? refDate = null;

                        var url = string.Empty;

                        List<IGrouping<string, EventoLogin>> groupUrl = i.GroupBy(gU => gU.Url).ToList();

                        groupUrl.ForEach(z =>
                        {
                            EventoLogin proximoEvento = null;
                            long count = 0;

                            z.ToList().ForEach(si =>
                            {
                                // A fresh evento is built on every event from the current bounds.
                                // Only the one closed by a break, or the one left at the end of
                                // the group, is kept.
                                evento = new EventoLoginSumarizado
                                {
                                    Codigo = 0,
                                    Url = si.Url,
                                    DataEvento = si.DataEvento.Date,
                                    Login = minDate.GetValueOrDefault(),
                                    Logout = maxDate.GetValueOrDefault(),
                                    CodigoUsuario = si.CodigoUsuario,
                                    Sumarizado = TiposLogicos.Nao
                                };

                                // On the last element proximoEvento keeps its value from the step
                                // before, which is the current event itself when the group has two
                                // or more events. With a non-negative idle time the gap test is
                                // then false. A single-event group leaves proximoEvento null.
                                if (count + 1 < z.Count())
                                {
                                    proximoEvento = z.ToArray()[(int)count + 1];
                                }

                                if (!refDate.HasValue)
                                    refDate = si.DataEvento;
                                else
                                {
                                    bool quebraPorIntervalo = false;
                                    if (proximoEvento != null)
                                        quebraPorIntervalo = si.DataEvento.AddMinutes(intervaloLoginLogout) < proximoEvento.DataEvento;

                                    // Only the first event of a later URL group in the same day
                                    // differs here, because url is updated after every event.
                                    if (url != si.Url)
                                    {
                                        evento.Login = si.DataEvento;
                                        url = si.Url;
                                        maxDate = null;
                                    }

                                    if (refDate.Value.Date != si.DataEvento.Date || quebraPorIntervalo)
                                    {
                                        // minDate is empty on the first event of a URL group, and
                                        // the session then starts at this event.
                                        evento.Login = minDate ?? si.DataEvento;
                                        evento.Logout = si.DataEvento;
                                        eventosParaSumarizar.Add(evento);

                                        // The new session starts at the next event's time. maxDate
                                        // is refilled below with this event's time and then raised
                                        // by later events.
                                        if (proximoEvento != null)
                                        {
                                            minDate = proximoEvento.DataEvento;
                                        }
                                        else
	                                    {
                                            minDate = null;
	                                    }
                                        maxDate = null;
                                        refDate = si.DataEvento;
                                        evento = null;
                                        evento = new EventoLoginSumarizado
                                        {
                                            Codigo = 0,
                                            Url = si.Url,
                                            DataEvento = si.DataEvento.Date,
                                            Login = new DateTime(),
                                            Logout = new DateTime(),
                                            CodigoUsuario = si.CodigoUsuario,
                                            Sumarizado = TiposLogicos.Nao
                                        };
                                        url = si.Url;
                                    }
                                }

                                // Example with an idle time of 2 and one URL at 10:00, 10:01,
                                // 10:10 and 10:11. The 10:00 event sets refDate and both bounds.
                                // At 10:01 the next event is 10:10, so 10:00–10:01 is saved,
                                // minDate becomes 10:10 and maxDate becomes 10:01. The 10:10 and
                                // 10:11 events only raise maxDate.
                                if (!minDate.HasValue)
                                    minDate = si.DataEvento;

                                if (!maxDate.HasValue || si.DataEvento > maxDate)
                                    maxDate = si.DataEvento;
                                
                                url = si.Url;
                                count++;
                            });

                            // These two lines run after every event, so both bounds are set
                            // whenever the group is non-empty. In the example the group ends with
                            // 10:10–10:11. Resetting the bounds makes the next URL group start its
                            // own session.
                            evento.Login = minDate.Value;
                            evento.Logout = maxDate.Value;
                            eventosParaSumarizar.Add(evento);
                            minDate = null;
                            maxDate = null;

                        });
                    });
                });

                if (eventosParaSumarizar != null && eventosParaSumarizar.Any())
                {
                    sucesso = Salvar(eventosParaSumarizar);
                    // A failed save throws, so the catch resets every fetched event to Nao.
                    if (!sucesso)
                        throw new Exception("Falha ao salvar eventos de login sumarizados.");
                }

            }
            catch (System.Exception ex)
            {
                try
                {
                    // The reset has its own try, so its failure is logged without replacing the
                    // original exception.
                    if (eventos != null && eventos.Any())
                        AlterarEventosLoginSumarizados(eventos, false);
                }
                catch (System.Exception exx)
                {
                    Logger.Error(exx);
                }

                Logger.Error(ex);
            }
        }
    }
}
