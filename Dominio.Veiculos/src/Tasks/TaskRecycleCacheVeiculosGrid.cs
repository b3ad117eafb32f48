/*
 * Periodically asks the vehicle query service to reload its periodic vehicle grid data, using the
 * timer from the base task class. One instance is kept per process: CreateInstance builds it under
 * a lock on the first call and returns that same object afterwards, while Instance returns null
 * until then. The period in minutes comes from the TempoAtualizacaoCacheVeiculos setting.
 */
using Dominio.Veiculos.Contratos.Aplicacao;
using InfraEstrutura;
using InfraEstrutura.Tasks;
using System;
using System.Configuration;

namespace Dominio.Veiculos.Tasks
{
    public class TaskRecycleCacheVeiculosGrid : RastreamentoTask
    {
        public int FirstExecution { get; set; }

        public int Interval { get; set; }

        private readonly IVeiculosConsultaServico _veiculosConsulta;

        //Singleton
        private static object _lock = new object();
        private static TaskRecycleCacheVeiculosGrid instance = null;
        public static TaskRecycleCacheVeiculosGrid Instance() => instance;

        public static TaskRecycleCacheVeiculosGrid CreateInstance(IVeiculosConsultaServico veiculosConsulta)
        {
            lock (_lock)
            {
                if (instance == null)
                    instance = new TaskRecycleCacheVeiculosGrid(veiculosConsulta);

                return instance;
            }
        }

        private TaskRecycleCacheVeiculosGrid(IVeiculosConsultaServico veiculosConsulta)
        {
            _veiculosConsulta = veiculosConsulta;
            Init();
        }

        private void Init()
        {
            int.TryParse(ConfigurationManager.AppSettings["TempoAtualizacaoCacheVeiculos"], out int timeMinutos);

            // Both delays come from the same minute count converted to milliseconds. A setting of
            // 10 gives 600000 for the first run and for the interval, and a missing or non-numeric
            // setting leaves 0 for both.
            FirstExecution = (int)(DateTime.Now.AddMinutes(timeMinutos) - DateTime.Now).TotalMilliseconds;
            Interval = (int)TimeSpan.FromMinutes(timeMinutos).TotalMilliseconds;

            this.ConfigurarTimer(FirstExecution, Interval);
        }

        public override void run(object stateInfo)
        {
            try
            {
                _veiculosConsulta.RecarregarVeiculosPeriodicosGrid();
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown.
                Logger.Error(ex);
            }
        }

    }
}
