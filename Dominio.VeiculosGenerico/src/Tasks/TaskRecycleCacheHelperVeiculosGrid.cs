/*
 * Periodically reloads the cached vehicle grid data through a timed task. CreateInstance builds a
 * single instance under a lock; its constructor arms the RastreamentoTask timer with a one-hour
 * first delay and an interval read in minutes from the app settings, and each tick calls
 * RecarregarVeiculosPeriodicosGrid, logging any exception.
 */
using System;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Tasks;
using System.Configuration;
using Dominio.VeiculosGenerico.Contratos.Aplicacao;

namespace Dominio.VeiculosGenerico.Tasks
{
    /// <summary>
    /// Reciclagem do cache de veículos do grid
    /// </summary>
    public class TaskRecycleCacheHelperVeiculosGrid : RastreamentoTask
    {
        #region propriedades

        private readonly IVeiculosGenericoConsultaServico _veiculosConsulta;

        public int FirstExecution { get; set; }

        public int Interval { get; set; }

        private static readonly object _lock = new object();

        private static TaskRecycleCacheHelperVeiculosGrid instance = null;

        /// <summary>
        /// Fallback interval in minutes, used when the setting is missing, non-numeric, zero,
        /// negative or unreadable.
        /// </summary>
        private static readonly int TempoPadraoReciclagem = 120;

        public static TaskRecycleCacheHelperVeiculosGrid Instance()
        {
            return instance;
        }

        /// <summary>
        /// criar a instância default da task
        /// </summary>
        public static TaskRecycleCacheHelperVeiculosGrid CreateInstance(IVeiculosGenericoConsultaServico veiculosConsulta)
        {
            lock (_lock)
            {
                if (instance == null)
                    instance = new TaskRecycleCacheHelperVeiculosGrid(veiculosConsulta);

                return instance;
            }
        }

        /// <summary>
        /// Inicializar task
        /// </summary>
        private TaskRecycleCacheHelperVeiculosGrid(IVeiculosGenericoConsultaServico veiculosConsulta)
        {
            _veiculosConsulta = veiculosConsulta;

            Init();
        }

        private void Init()
        {
            // Minutes become milliseconds: the default 120 gives 7200000 ms and a setting of 15
            // gives 900000 ms; values above 35791 push the product past the int range.
            ConfigurarTimer(3600000, 60000 * TempoMinutosReciclagemCache());
        }

        private int TempoMinutosReciclagemCache()
        {
            try
            {
                int config;
                // A missing key yields null, which TryParse rejects without throwing, leaving
                // config at 0 so the default applies.
                int.TryParse(ConfigurationManager.AppSettings["TempoMinutosReciclagemCacheVeiculosGrid"], out config);
                return config > 0 ? config : TempoPadraoReciclagem;
            }
            catch (Exception ex)
            {
                // Any exception from reading the settings is logged as a warning and an error, and
                // the default is used.
                Logger.Info("Chave 'TempoMinutosReciclagemCacheVeiculosGrid', não implementada no web.config", TipoInfoLogger.Aviso);
                Logger.Error(ex);
                return TempoPadraoReciclagem;
            }
        }

        #endregion

        public override void run(Object stateInfo)
        {
            try
            {
                _veiculosConsulta.RecarregarVeiculosPeriodicosGrid();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

    }
}
