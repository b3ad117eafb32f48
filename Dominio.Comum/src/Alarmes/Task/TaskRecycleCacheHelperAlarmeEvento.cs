using Dominio.Comum.Alarmes.Contrato.Aplicacao;
using InfraEstrutura;
using InfraEstrutura.Tasks;
using System;

namespace Dominio.Comum.Alarmes.Task
{
    /// <summary>
    /// Task responsável realizar manutenção no cache do sistema em horários pré determinados
    /// </summary>    
    public class TaskRecycleCacheHelperAlarmeEvento : RastreamentoTask
    {
        private readonly IAlarmesConsultaServico _veiculosConsulta;

        /// <summary>
        /// Neither property is read here; the timer uses the fixed values set in Init.
        /// </summary>
        public int FirstExecution { get; set; }

        /// <summary>
        /// Intervalo para reciclar helper
        /// </summary>
        public int Interval { get; set; }

        #region Singleton
        private static object _lock = new object();
        private static TaskRecycleCacheHelperAlarmeEvento instance = null;

        /// <summary>
        /// Retorna instância de TaskRecycleCacheHelperAlarmeEvento
        /// </summary>
        /// <returns></returns>
        public static TaskRecycleCacheHelperAlarmeEvento Instance()
        {
            return TaskRecycleCacheHelperAlarmeEvento.instance;
        }

        /// <summary>
        /// cria instância de TaskRecycleCacheHelperAlarmeEvento
        /// </summary>
        /// <param name="veiculosConsulta"></param>
        /// <returns></returns>
        public static TaskRecycleCacheHelperAlarmeEvento CreateInstance(IAlarmesConsultaServico veiculosConsulta)
        {
            lock (_lock)
            {
                if (instance == null)
                    instance = new TaskRecycleCacheHelperAlarmeEvento(veiculosConsulta);
                
                return instance;
            }
        }
        #endregion Singleton

        private TaskRecycleCacheHelperAlarmeEvento(IAlarmesConsultaServico comumConsulta)
        {
            _veiculosConsulta = comumConsulta;

            this.Init();
        }

        private void Init()
        {
            // 7,200,000 ms is two hours, used both as the first delay and as the period.
            this.ConfigurarTimer(7200000,7200000);
        }

        /// <summary>
        /// Sobrecarga do Step, implementa operações a ser realizados pela Task.
        /// </summary>
        /// <param name="stateInfo"></param>
        public override void run(object stateInfo)
        {
            // Errors are logged and swallowed so one failed refresh does not end the timer task.
            try
            {
                _veiculosConsulta.CarregarDescricaoAlarmeEvento();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
