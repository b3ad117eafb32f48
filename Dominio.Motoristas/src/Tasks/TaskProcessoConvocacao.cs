/*
 * Runs the driver call-up ("convocação") processing as a single shared periodic task.
 * CreateInstance builds the one instance under a lock, and the constructor sets up the timer with
 * an interval read from app settings. On each tick, run calls four service steps in a fixed order.
 * On an exception it calls LimparProcessoConvocacao and resets the busy flag so a later tick can
 * run again.
 */
namespace Dominio.Motoristas.Tasks
{
    using Contratos.Dados;
    using InfraEstrutura;
    using InfraEstrutura.Tasks;
    using System;
    using System.Configuration;

    public class TaskProcessoConvocacao : RastreamentoTask
    {
        private readonly IMotoristaComandoServicoDados _motoristaServico;
        
        private static readonly object _lock = new object();
        private static TaskProcessoConvocacao instance = null;

        /// <summary>
        /// Returns null until CreateInstance has been called once.
        /// </summary>
        public static TaskProcessoConvocacao Instance() => instance;
        public static TaskProcessoConvocacao CreateInstance(IMotoristaComandoServicoDados motoristaServico)
        {
            lock (_lock)
            {
                if (instance == null)
                    instance = new TaskProcessoConvocacao(motoristaServico);

                return instance;
            }
        }

        private bool taskOn = false;

        private TaskProcessoConvocacao(IMotoristaComandoServicoDados motoristaServico)
        {
            _motoristaServico = motoristaServico;
            Init();
        }

        private void Init()
        {
            var minutos = TempoMinutosGeracaoConvocacao();
            // The second argument is the interval in milliseconds, for example 15 minutes gives
            // 900 000.
            ConfigurarTimer(60 * 1000, (60 * 1000) * minutos);
        }

        private int TempoMinutosGeracaoConvocacao()
        {
            try
            {
                // A missing key makes the indexer return null, so ToString throws and the catch
                // returns 15 minutes.
                var config = ConfigurationManager.AppSettings["TempoMinutosGeracaoConvocacao"].ToString();
                // A value that is present but not numeric leaves tempoMinutos at 0, which is
                // returned as is.
                int.TryParse(config, out var tempoMinutos);
                return tempoMinutos;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return 15;
            }
        }

        public override void run(object stateInfo)
        {
            try
            {
                // taskOn skips a tick while an earlier run is still marked active, so runs do not
                // overlap.
                if (_motoristaServico != null && !taskOn)
                {
                    taskOn = true;
                    
                    Logger.Info("Iniciada nova thread de processamento de convocações", TipoInfoLogger.TASK);

                    _motoristaServico.ReiniciarProcessoConvocacao();
                    _motoristaServico.ExecutarRemocaoProcessoConvocacao();
                    _motoristaServico.InvalidarConvocacaoMotoristaQueSoTenhamAlarmesDeletados();
                    _motoristaServico.ExecutarProcessoConvocacao();

                    Logger.Info("Finalizada thread de processamento de convocações", TipoInfoLogger.TASK);
                    taskOn = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                if (_motoristaServico != null)
                    _motoristaServico.LimparProcessoConvocacao();

                // Cleared here as well, or an exception would leave every later tick skipped.
                taskOn = false;
                
                Logger.Info("Finalizada com erros a thread de processamento de convocações", TipoInfoLogger.TASK);
            }
        }
    }
}
