/*
 * Periodic task that reloads sector and alarm caches on a timer. CreateInstance builds one shared
 * instance under a lock, and building it starts the timer with an interval read from
 * configuration. Each tick runs three reloads in parallel and waits for all of them.
 */
using System;
using System.Configuration;
using System.Threading.Tasks;
using Dominio.Comum.Alarmes.Contrato.Aplicacao;
using Dominio.Setores.Contratos.Aplicacao;
using InfraEstrutura;
using InfraEstrutura.Tasks;

namespace Area.Setores.Task
{
    public class TaskReciclarCacheSetores : RastreamentoTask
    {
        private readonly ISetoresConsultaServico _setoresServico;
        private readonly IAlarmesConsultaServico _comumServico;
        /// <summary>
        /// Guards instance creation so that concurrent CreateInstance calls build only one task.
        /// </summary>
        private static object _lock = new object();


        public TaskReciclarCacheSetores(ISetoresConsultaServico setoresServico, IAlarmesConsultaServico comumServico)
        {
            _setoresServico = setoresServico;
            _comumServico = comumServico;

            Init();
        }

        private static TaskReciclarCacheSetores instance = null;
        /// <summary>
        /// Returns null until CreateInstance has run.
        /// </summary>
        public static TaskReciclarCacheSetores Instance()
        {
            return instance;
        }
        public static TaskReciclarCacheSetores CreateInstance(ISetoresConsultaServico setoresServico, IAlarmesConsultaServico comumServico)
        {
            lock (_lock)
            {
                if (instance == null)
                    instance = new TaskReciclarCacheSetores(setoresServico, comumServico);
                return instance;
            }
        }

        private void Init()
        {
            var timeMinutos = TempoMinutosReciclagemCache();

            // Passes 1 and the interval in milliseconds, so 15 minutes gives 900000.
            ConfigurarTimer(1, (int)TimeSpan.FromMinutes(timeMinutos).TotalMilliseconds);
        }

        private int TempoMinutosReciclagemCache()
        {
            try
            {
                // A missing key makes ToString throw, which is logged below, and the interval
                // falls back to 60 minutes.
                string TempoMinutosReciclagemCache = ConfigurationManager.AppSettings["TempoMinutosReciclagemCacheSetores"].ToString();
                int cdTempoMinutosReciclagemCache;
                // Non-numeric or non-positive values leave the result at 0 or below, which also
                // falls back to 60, without logging.
                int.TryParse(TempoMinutosReciclagemCache, out cdTempoMinutosReciclagemCache);

                if (cdTempoMinutosReciclagemCache > 0)
                    return cdTempoMinutosReciclagemCache;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            return 60;
        }

        public override void run(object stateInfo)
        {
            // Parallel.Invoke blocks until all three loads end, and any exceptions come back
            // together in an AggregateException.
            Parallel.Invoke(() => _setoresServico.CarregarSetoresPlanejado(),
                () => _setoresServico.CarregarVeiculosAtualizadosUltimaPosicaoStatus(true),
                () => _comumServico.CarregarVeiculosAlarmesResumo(true));
        }
    }
}
