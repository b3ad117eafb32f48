/*
 * Runs a single scheduled task that deletes old error rows from a SQLite database. CreateInstance
 * builds the one shared instance under a lock, and its constructor calls Init to set up the timer
 * through the base class's ConfigurarTimer. On each tick, run calls LimpaLogsElmahBancoSqlite.
 * That method reads the retention period in days from the QuantidadeDiasLimpezaElmah app setting
 * and deletes Error rows stamped on or before that many days before today's UTC date. Failures are
 * logged through Logger and are not rethrown.
 */
using Area.Comum.Resources;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Tasks;
using System;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using System.Threading.Tasks;
using System.Web.Http;

namespace Area.Comum.Tasks
{
    public class ReciclarLogElmahTask : RastreamentoTask
    {
        public int Interval { get; set; }
        
        public string PathApp { get; set; }

        /// <summary>
        /// Builds the instance without PathApp, so PathApp stays null.
        /// </summary>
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

        /// <summary>
        /// Only the first CreateInstance call across both overloads builds the instance. Any later
        /// call returns that instance and ignores its interval and path.
        /// </summary>
        public static ReciclarLogElmahTask CreateInstance(int interval, string path)
        {
            lock (_lock)
                if (instance == null)
                    instance = new ReciclarLogElmahTask(interval, path);
            return instance;
        }

        public static ReciclarLogElmahTask CreateInstance(int interval)
        {
            lock (_lock)
                if (instance == null)
                    instance = new ReciclarLogElmahTask(interval);
            return instance;
        }

        /// <summary>
        /// Returns null until one of the CreateInstance overloads has run.
        /// </summary>
        public static ReciclarLogElmahTask Instance()
        {
            return instance;
        }

        /// <summary>
        /// Passes the time left until the next local midnight as the first value and Interval hours
        /// as the second, both in milliseconds. For example, called at 18:00 with Interval 24, it
        /// passes 21,600,000 and 86,400,000.
        /// </summary>
        private void Init()
        {
            try
            {
                var diasAteAmanha = DateTime.Today.AddDays(1);
                var hoje = DateTime.Now;
                var timeSpan = diasAteAmanha - hoje;

                this.ConfigurarTimer((int)timeSpan.TotalMilliseconds, (int)new TimeSpan(Interval, 0, 0).TotalMilliseconds);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public override void run(object stateInfo)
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
        /// Returns the configured day count as a negative number so it can be added to a date. A
        /// setting of "7" gives -7, a non-numeric setting gives -5, and a missing key throws on
        /// ToString, is caught, and also gives -5.
        /// </summary>
        private int QuantidadeDiasLimpezaElmah()
        {
            int qtdDias = 0;

            try
            {
                string dias = ConfigurationManager.AppSettings["QuantidadeDiasLimpezaElmah"].ToString();

                if (int.TryParse(dias, out qtdDias))
                {
                    // The sign is flipped whichever way it is written, so a setting of "-3" comes
                    // out as +3.
                    qtdDias = (qtdDias * -1);
                }
                else
                {
                    qtdDias = -5;
                }
            }
            catch (Exception ex)
            {
                string strEX = ex.Message;
                qtdDias = -5;
            }

            return qtdDias;
        }

        private void LimpaLogsElmahBancoSqlite()
        {
            try
            {
                // The context is resolved from the Web API dependency resolver on each run, and it
                // is disposed once the delete has run.
                var objContexto = GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(IContextoSqlite)) as IContextoSqlite;
                if (objContexto != null)
                {
                    int qtdDias = QuantidadeDiasLimpezaElmah();

                    DateTime dateLimpeza;
                    // The cutoff is taken from midnight UTC, not from the current time. With -5
                    // days, every row whose TimeUtc is at or before midnight five days ago is
                    // deleted.
                    var dt = DateTime.UtcNow.Date;
                    dateLimpeza = dt.AddDays(qtdDias);

                    objContexto.ExecuteSqlCommand("DELETE FROM Error where TimeUtc <= @date", new SQLiteParameter("@date", dateLimpeza));
                    objContexto.Dispose();
                }
                else
                {
                    // The exception is caught by the catch below, so a missing context is only
                    // logged.
                    throw new Exception("Contexto SQLite não encontrado");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Moves every file in PathApp\Elmah.Errors into a sibling folder named with the current
        /// time to the minute. The new folder is created before the source folder is checked, so it
        /// is made even when there is nothing to move.
        /// </summary>
        private void MoverLogsElmahDiretorioBackup()
        {
            try
            {
                DirectoryInfo backupDir = new DirectoryInfo(PathApp + "\\Elmah.Errors");
                DirectoryInfo backupDirBackup = Directory.CreateDirectory(PathApp + "\\Elmah.Errors_" + DateTime.Now.ToString("yyyyMMddHHmm"));                

                if (backupDir.Exists == true)
                {
                    // Takes the same lock that guards instance creation while the files are moved
                    // in parallel.
                    lock (_lock)
                    {
                        Parallel.ForEach(backupDir.EnumerateFiles(),
                        file =>
                        {
                            file.MoveTo(backupDirBackup.FullName + "\\" + file.Name);
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Shared singleton reference, set only inside CreateInstance.
        /// </summary>
        private static ReciclarLogElmahTask instance = null;
        private static object _lock = new object();
    }
}
