/*
 * Once a day, between 01:00 and 03:59 local time, this task turns per-URL login summaries into one
 * UsuarioAcesso record per user per day. A timer in the base task calls run every Interval
 * minutes, and Executa decides whether a given tick is the daily run. run fetches the summaries
 * and marks them summarized before doing any work. It then builds and saves the records, and sets
 * the mark back to Nao if saving fails or anything throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Comum.Entidades;
using Contexto.Comum.Tipos;
using Dominio.Autenticador.Contratos.Aplicacao;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Tasks;

namespace Area.Autenticador.Tasks
{
    public class SumarizacaoEventosLoginLogoutTask : RastreamentoTask
    {
        private static object _lock = new object();

        private static SumarizacaoEventosLoginLogoutTask instance;

        private IAutenticadorConsultaServico _servico;

        private IAutenticadorComandoServico _servicoComando;

        /// <summary>
        /// Starts at construction time, so on the first day the date test is false and only
        /// executadoNaDataAtual decides whether the task runs.
        /// </summary>
        private DateTime dataUltimaExecucao;

        /// <summary>
        /// Set after the run for the current day has happened. Any tick outside the hour window
        /// clears it while the day check is still open.
        /// </summary>
        private bool executadoNaDataAtual = false;

        private SumarizacaoEventosLoginLogoutTask(int interval, IAutenticadorConsultaServico servico, IAutenticadorComandoServico servicoComando)
        {
            _servico = servico;
            _servicoComando = servicoComando;
            Interval = interval;
            dataUltimaExecucao = DateTime.Now;
            Init();
        }

        private int Interval { get; set; }

        private void Init()
        {
            try
            {
                // TimeSpan(0, Interval, 0) takes hours, minutes and seconds, so an Interval of 5
                // gives a period of 300000 ms. A failure here is only logged.
                base.ConfigurarTimer(0, (int)new System.TimeSpan(0, Interval, 0).TotalMilliseconds);
            }
            catch (System.Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
            }
        }

        private List<EventoLoginSumarizado> BuscarEventosLoginParaSumarizacao()
        {
            return _servico.BuscarEventosLoginSumParaContabilizacao().ToList();
        }

        private bool Salvar(List<UsuarioAcesso> acessosUsuarios)
        {
            var sucesso = true;
            sucesso = _servicoComando.SalvarUsuariosAcesso(acessosUsuarios).Sucesso;
            return sucesso;
        }

        private bool AlterarEventosLoginSumarizados(List<EventoLoginSumarizado> eventosSumarizados, bool _sumarizado)
        {
            var sucesso = true;
            TiposLogicos sumarizado = TiposLogicos.Nao;
            if (_sumarizado)
                sumarizado = TiposLogicos.Sim;

            eventosSumarizados.ForEach(i => i.Sumarizado = sumarizado);

            sucesso = _servicoComando.AlterarEventosLoginSumParaContabilizados(eventosSumarizados).Sucesso;
            return sucesso;
        }

        private bool Executa()
        {
            var executa = false;
            // Example: if the task starts at 10:00 on day D, the flag is false and the hour is
            // outside the window, so nothing runs. At 01:00 on D+1 the run happens, the date
            // becomes D+1 and the flag becomes true, so the remaining ticks that day return false.
            if (dataUltimaExecucao.Date < DateTime.Now.Date || !executadoNaDataAtual)
            {
                // Hour > 0 and < 4 admits 01:00 to 03:59. A 00:xx tick on a new day falls into the
                // else branch and only clears the flag.
                if (DateTime.Now.Hour > 0 && DateTime.Now.Hour < 4)
                {
                    executa = true;
                    dataUltimaExecucao = DateTime.Now;
                    executadoNaDataAtual = true;
                }
                else
                    executadoNaDataAtual = false;
            }
            return executa;
        }

        public static SumarizacaoEventosLoginLogoutTask CreateInstance(int interval, IAutenticadorConsultaServico servico, IAutenticadorComandoServico servicoComando)
        {
            lock (_lock)
            {
                // Later calls return the existing instance and ignore their interval and services.
                // Instance() returns null until this has run.
                instance = instance ?? new SumarizacaoEventosLoginLogoutTask(interval, servico, servicoComando);
                return instance;
            }
        }

        public static SumarizacaoEventosLoginLogoutTask Instance()
        {
            return instance;
        }

        public override void run(object stateInfo)
        {
            List<EventoLoginSumarizado> eventos = new List<EventoLoginSumarizado>();
            try
            {
                if (Executa())
                {
                    eventos = BuscarEventosLoginParaSumarizacao();
                    var acessosUsuario = new List<UsuarioAcesso>();
                    bool sucesso = false;
                    if (eventos != null && eventos.Any())
                    {
                        // Because the events are marked before the records are built, the catch
                        // and the save-failure path must set the mark back to Nao. A failed mark
                        // throws straight into that catch.
                        sucesso = AlterarEventosLoginSumarizados(eventos, true);
                        if (!sucesso)
                            throw new Exception("Falha ao marcar eventos de login como sumarizados.");
                    }

                    var usuarios = eventos.Select(s => s.CodigoUsuario).Distinct().ToList();
                    usuarios.ForEach(u =>
                    {
                        var eventosUsuario = eventos.Where(e => e.CodigoUsuario.Equals(u)).ToList();
                        var eventosPorDia = eventosUsuario.GroupBy(g => g.DataEvento.Date).ToList();

                        eventosPorDia.ForEach(i =>
                        {
                            var usuarioAcesso = new UsuarioAcesso();
                            DateTime? minDate = null;
                            DateTime? maxDate = null;
                            // DataHoraLogin is the Login of the first event in the group's order,
                            // not a minimum, while DataHoraLogout is the largest Logout. For
                            // example, events 08:00–09:00 and then 07:00–12:00 give 08:00–12:00.
                            i.ToList().ForEach(z =>
                            {
                                usuarioAcesso.CodigoUsuario = z.CodigoUsuario;
                                usuarioAcesso.Minerado = "F";
                                usuarioAcesso.OrigemEventoLogin = 2;
                                if (!minDate.HasValue)
                                    minDate = z.Login;
                                if (!maxDate.HasValue || z.Logout > maxDate)
                                    maxDate = z.Logout;
                            });
                            usuarioAcesso.DataHoraLogin = minDate.Value;
                            usuarioAcesso.DataHoraLogout = maxDate.Value;
                            acessosUsuario.Add(usuarioAcesso);
                        });
                    });
                    if (acessosUsuario != null && acessosUsuario.Any())
                    {
                        sucesso = Salvar(acessosUsuario);
                        // A failed save resets the events to Nao without throwing, so nothing is
                        // logged.
                        if (!sucesso)
                            AlterarEventosLoginSumarizados(eventos, false);
                    }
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
                    InfraEstrutura.Logger.Error(exx);
                }
                InfraEstrutura.Logger.Error(ex);
            }
        }
    }
}
