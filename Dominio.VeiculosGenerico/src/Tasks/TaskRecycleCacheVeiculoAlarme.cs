/*
 * Refreshes the vehicle alarm cache every five minutes through a timed task. A single instance is
 * built under a lock, its constructor sets FirstExecution and Interval and arms the
 * RastreamentoTask timer with them, and each tick marks pending alarm operations for update and
 * then reloads the alarm summary, logging any exception.
 */
using System;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Tasks;
using Dominio.VeiculosGenerico.Contratos.Aplicacao;

namespace Dominio.VeiculosGenerico.Tasks
{
    /// <summary>
    /// Reciclagem do cache de alarmes de veículos
    /// </summary>
    public class TaskRecycleCacheVeiculoAlarme : RastreamentoTask
    {
        #region propriedades

        private readonly IVeiculosGenericoConsultaServico _veiculosConsulta;

        /// <summary>
        /// Milissegundos
        /// </summary>
        public int FirstExecution { get; set; }

        /// <summary>
        /// Milissegundos
        /// </summary>
        public int Interval { get; set; }

        private static readonly object _lock = new object();

        private static TaskRecycleCacheVeiculoAlarme instance = null;

        public static TaskRecycleCacheVeiculoAlarme Instance()
        {
            return instance;
        }

        /// <summary>
        /// criar a instância default da task
        /// </summary>
        public static TaskRecycleCacheVeiculoAlarme CreateInstance(IVeiculosGenericoConsultaServico veiculosConsulta)
        {
            lock (_lock)
            {
                // Only the first call builds the task; later calls return the same instance and
                // ignore their argument, and Instance returns null before this runs.
                if (instance == null)
                    instance = new TaskRecycleCacheVeiculoAlarme(veiculosConsulta);

                return instance;
            }
        }

        /// <summary>
        /// Inicializar task
        /// </summary>
        private TaskRecycleCacheVeiculoAlarme(IVeiculosGenericoConsultaServico comumConsulta)
        {
            _veiculosConsulta = comumConsulta;

            Init();
        }

        private void Init()
        {
            // TimeSpan(0, 5, 0) is 300000 ms, so the first run comes five minutes after
            // construction and then repeats every five minutes.
            FirstExecution = (int)new TimeSpan(0, 5, 0).TotalMilliseconds; //5min
            Interval = (int)new TimeSpan(0, 5, 0).TotalMilliseconds; //5min

            ConfigurarTimer(FirstExecution, Interval);
        }

        #endregion

        public override void run(Object stateInfo)
        {
            try
            {      
				// Both calls share one try block, so if marking pending operations throws, the
				// summary reload is skipped for that tick.
				_veiculosConsulta.SetarAtualizacaoOperacoesVeiculosAlarmesPendentes();
                _veiculosConsulta.RecarregarVeiculosAlarmesResumo();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

    }
}
