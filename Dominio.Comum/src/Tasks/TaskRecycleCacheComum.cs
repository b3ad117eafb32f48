/*
 * Runs a recurring task that refreshes the shared cache through the injected query service.
 * Construction sets up the base-class timer with a first argument of 0 and a one-day interval, and
 * each tick calls AtualizarCache and logs any exception. CreateInstance keeps a single lazily
 * created instance under a static lock. Instance returns that instance, or null before
 * CreateInstance has first run.
 */
using System;
using InfraEstrutura;
using InfraEstrutura.Tasks;
using Dominio.Comum.Contratos.Dados;

namespace Dominio.Comum.Tasks
{
    public class TaskRecycleCacheComum : RastreamentoTask
    {
        private readonly IComumConsultaServicoDados _comumDados;
        private static readonly object _lock = new object();
        private static TaskRecycleCacheComum instance = null;

        public TaskRecycleCacheComum(IComumConsultaServicoDados instancia)
        {
            _comumDados = instancia;
            Init();
        }

        public static TaskRecycleCacheComum Instance()
        {
            return instance;
        }

        private void Init()
        {
            // One day is 86,400,000 milliseconds, which fits in an int.
            var interval = (int)TimeSpan.FromDays(1).TotalMilliseconds;
            ConfigurarTimer(0, interval);
        }

        public override void run(Object stateInfo)
        {
            try
            {
                if (_comumDados != null)
                    _comumDados.AtualizarCache();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// The lock ensures that concurrent first calls create only one instance. Later calls
        /// ignore their argument and return the existing task.
        /// </summary>
        public static TaskRecycleCacheComum CreateInstance(IComumConsultaServicoDados instancia)
        {
            lock (_lock)
            {
                if (instance == null)
                    instance = new TaskRecycleCacheComum(instancia);

                return instance;
            }
        }
    }
}
