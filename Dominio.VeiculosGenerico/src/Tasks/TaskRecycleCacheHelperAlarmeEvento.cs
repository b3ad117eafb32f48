/*
 * Keeps the alarm event description cache loaded by running a timed task. One instance is created
 * under a lock, its constructor arms the RastreamentoTask timer, and each tick calls
 * CarregarDescricaoAlarmeEvento with null, logging any exception.
 */
using System;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Tasks;
using Dominio.VeiculosGenerico.Contratos.Aplicacao;

namespace Dominio.VeiculosGenerico.Tasks
{
    /// <summary>
    /// Cache de eventos 
    /// </summary>
    public class TaskRecycleCacheHelperAlarmeEvento : RastreamentoTask
    {
        #region propriedades

        private readonly IVeiculosGenericoConsultaServico _veiculosConsulta;

        public int FirstExecution { get; set; }

        public int Interval { get; set; }

        private static readonly object _lock = new object();

        private static TaskRecycleCacheHelperAlarmeEvento instance = null;

        /// <summary>
        /// Reads the field without the lock and returns null until CreateInstance has run.
        /// </summary>
        public static TaskRecycleCacheHelperAlarmeEvento Instance()
        {
            return instance;
        }

        /// <summary>
        /// criar a instância default da task
        /// </summary>
        public static TaskRecycleCacheHelperAlarmeEvento CreateInstance(IVeiculosGenericoConsultaServico veiculosConsulta)
        {
            lock (_lock)
            {
                // Only the first call builds the task; later calls return it and ignore their
                // argument.
                if (instance == null)
                    instance = new TaskRecycleCacheHelperAlarmeEvento(veiculosConsulta);

                return instance;
            }
        }

        /// <summary>
        /// Inicializar task
        /// </summary>
        private TaskRecycleCacheHelperAlarmeEvento(IVeiculosGenericoConsultaServico comumConsulta)
        {
            _veiculosConsulta = comumConsulta;

            Init();
        }

        private void Init()
        {
            // The first run comes after 2000 ms and then every 120000 ms (two minutes), following
            // the FirstExecution, Interval order seen in TaskRecycleCacheVeiculoAlarme; this class
            // leaves its own FirstExecution and Interval properties unset.
            ConfigurarTimer(2000, 120000);
        }

        #endregion

        public override void run(Object stateInfo)
        {
            try
            {
                _veiculosConsulta.CarregarDescricaoAlarmeEvento(null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

    }
}
