/*
 * Deletes old ELMAH error rows from a SQLite table on a timer whose first tick is aimed at the
 * next local midnight. CreateInstance builds the single task, and Instance returns it, or null
 * before creation. Each run reads the retention days from app settings and deletes the rows at or
 * before that UTC cutoff. A private method that moves log files into a timestamped backup folder
 * is also kept here.
 */
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Tasks;
using System;
using System.Configuration;
using System.IO;
using System.Threading.Tasks;
using System.Web.Http;

namespace Dominio.Operacao.Tasks
{
    public class ReciclarLogElmahTask : RastreamentoTask
    {
        /// <summary>
        /// Set once under _lock; later CreateInstance calls ignore their arguments.
        /// </summary>
        private static ReciclarLogElmahTask instance = null;
        private static object _lock = new Object();
        public int Interval { get; set; }
        /// <summary>
        /// Assigned only by the two-argument overload and read only by
        /// MoverLogsElmahDiretorioBackup.
        /// </summary>
        public string PathApp { get; set; }

        private ReciclarLogElmahTask(int interval)
        {
            Interval = interval;
            Init();
        }

        private ReciclarLogElmahTask(int interval, string path)
        {
            Interval = interval;
            PathApp = path;
            Init();
        }

        public static ReciclarLogElmahTask CreateInstance(int interval, string path)
        {
            lock (_lock)
                if (instance == null) instance = new ReciclarLogElmahTask(interval, path);

            return instance;
        }

        public static ReciclarLogElmahTask CreateInstance(int interval)
        {
            lock (_lock)
                if (instance == null) instance = new ReciclarLogElmahTask(interval);

            return instance;
        }

        public static ReciclarLogElmahTask Instance()
        {
            return instance;
        }

        private void Init()
        {
            try
            {
                // At 22:30 local time this is 1.5 hours, so the first delay is 5,400,000 ms.
                var time = DateTime.Today.AddDays(1) - DateTime.Now;       
                // Interval counts hours, so an Interval of 24 gives a period of 86,400,000 ms.
                ConfigurarTimer((int)time.TotalMilliseconds, (int)new TimeSpan(Interval, 0, 0).TotalMilliseconds);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        public override void run(Object stateInfo)
        {
            try
            {
                LimpaLogsElmahBancoSqlite();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns the retention as a negative day count so the caller can add it to today's date.
        /// </summary>
        private int QuantidadeDiasLimpezaElmah()
        {
            int quantidadeDiasLimpeza = 0;

            try
            {
                // A missing setting makes ToString throw, and the catch below falls back to -5.
                var quantidadeDiasLimpezaElmah = ConfigurationManager.AppSettings["QuantidadeDiasLimpezaElmah"].ToString();

                if (int.TryParse(quantidadeDiasLimpezaElmah, out quantidadeDiasLimpeza))
                {
                    // A setting of "7" becomes -7, while "0" stays 0 and keeps only rows after
                    // today's UTC midnight.
                    quantidadeDiasLimpeza = quantidadeDiasLimpeza * -1;
                }
                else
                {
                    quantidadeDiasLimpeza = -5;  // por padrão 5 dias.
                }
            }
            catch (Exception ex)
            {
               string x = ex.Message;
                quantidadeDiasLimpeza = -5;  // por padrão 5 dias.
            }

            return quantidadeDiasLimpeza;
        }

        private void LimpaLogsElmahBancoSqlite()
        {
            try
            {
                // The context comes from the Web API dependency resolver; anything that isn't an
                // IContextoSqlite becomes null below.
                var resolver = GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(IContextoSqlite));

                IContextoSqlite _contextoSqlite = resolver as IContextoSqlite;
                if (_contextoSqlite != null)
                {
                    int quantidadeDiasLimpeza = QuantidadeDiasLimpezaElmah();
                    // With a retention of -5 and a UTC date of day 10, the cutoff is midnight UTC
                    // on day 5.
                    var beforeDate = DateTime.UtcNow.Date.AddDays(quantidadeDiasLimpeza);

                    // The comparison is inclusive, so rows stamped exactly at the cutoff are
                    // deleted too.
                    _contextoSqlite.ExecuteSqlCommand("DELETE FROM Error where TimeUtc <= @date", new System.Data.SQLite.SQLiteParameter("@date", beforeDate));
                    // Dispose is reached only after the delete succeeds.
                    _contextoSqlite.Dispose();
                }
                else
                    throw (new Exception("Contexto SQLite não encontrado"));
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
        }

        private void MoverLogsElmahDiretorioBackup()
        {
            try
            {
                DirectoryInfo dirAtivo = new DirectoryInfo(PathApp + "\\Elmah.Errors");
                // The backup folder, named with a yyyyMMddHHmm suffix, is created even when the
                // active folder does not exist.
                var dirBackup = Directory.CreateDirectory(PathApp + "\\Elmah.Errors_" + DateTime.Now.ToString("yyyyMMddHHmm"));

                if (dirAtivo.Exists)
                {
                    lock (_lock)
                    {
                        // Files are moved in parallel while the class-wide _lock is held.
                        Parallel.ForEach(dirAtivo.EnumerateFiles(), (file) =>
                        {
                            file.MoveTo(dirBackup.FullName + "\\" + file.Name);
                        });
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
    }
}
