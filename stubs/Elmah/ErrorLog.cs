// Stand-in for ELMAH's error log (package elmah, not served here): every error is kept as one row of
// the table Error (its columns, and the error as XML in AllXml) of the SQLite database Elmah.db in the
// application's App_Data/Elmah.Errors folder, through Mono's SQLite client, and can be read back one
// by one or a page at a time, newest first.
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Xml.Linq;

namespace Elmah
{
    public class ErrorLog
    {
        private static readonly object _lock = new object();
        private static ErrorLog _padrao;

        public ErrorLog(string logPath)
        {
            if (string.IsNullOrEmpty(logPath))
                throw new ArgumentNullException(nameof(logPath));
            LogPath = logPath;
            // apart from any ambient transaction: an error logged inside a scope that rolls back stays
            ConnectionString = "Data Source=" + Path.Combine(logPath, "Elmah.db") + ";Enlist=False";
            Directory.CreateDirectory(LogPath);
            Executar("CREATE TABLE IF NOT EXISTS Error (ErrorId TEXT NOT NULL PRIMARY KEY, Host TEXT NOT NULL, Type TEXT NOT NULL, " +
                "Source TEXT NOT NULL, Message TEXT NOT NULL, User TEXT NOT NULL, TimeUtc DATETIME NOT NULL, AllXml TEXT NOT NULL)", c => c.ExecuteNonQuery());
        }

        public string LogPath { get; private set; }

        /// <summary>
        /// The database that holds the log, for other clients of the store.
        /// </summary>
        public string ConnectionString { get; private set; }

        /// <summary>
        /// The application's log; the context may be null (outside a request).
        /// </summary>
        public static ErrorLog GetDefault(HttpContext context)
        {
            lock (_lock)
            {
                if (_padrao == null)
                {
                    var raiz = HostingEnvironment.ApplicationPhysicalPath ?? AppDomain.CurrentDomain.BaseDirectory;
                    _padrao = new ErrorLog(Path.Combine(raiz, "App_Data", "Elmah.Errors"));
                }
                return _padrao;
            }
        }

        /// <summary>
        /// Stores the error and returns the id it can be read back with.
        /// </summary>
        public string Log(Error error)
        {
            if (error == null)
                throw new ArgumentNullException(nameof(error));

            var id = Guid.NewGuid().ToString();
            var tempo = error.Time.ToUniversalTime();
            var xml = new XElement("error",
                new XAttribute("errorId", id),
                new XAttribute("host", error.HostName ?? string.Empty),
                new XAttribute("type", error.Type ?? string.Empty),
                new XAttribute("message", error.Message ?? string.Empty),
                new XAttribute("source", error.Source ?? string.Empty),
                new XAttribute("user", error.User ?? string.Empty),
                new XAttribute("time", tempo.ToString("o", CultureInfo.InvariantCulture)),
                new XElement("detail", error.Detail ?? string.Empty));

            Executar("INSERT INTO Error (ErrorId, Host, Type, Source, Message, User, TimeUtc, AllXml) VALUES (@id, @host, @type, @source, @message, @user, @time, @xml)",
                c => c.ExecuteNonQuery(), new SqliteParameter("@id", id), new SqliteParameter("@host", error.HostName ?? string.Empty),
                new SqliteParameter("@type", error.Type ?? string.Empty), new SqliteParameter("@source", error.Source ?? string.Empty),
                new SqliteParameter("@message", error.Message ?? string.Empty), new SqliteParameter("@user", error.User ?? string.Empty),
                new SqliteParameter("@time", tempo), new SqliteParameter("@xml", xml.ToString()));
            return id;
        }

        public ErrorLogEntry GetError(string id)
        {
            if (string.IsNullOrEmpty(id))
                return null;

            var xml = Executar("SELECT AllXml FROM Error WHERE ErrorId = @id", c => c.ExecuteScalar(), new SqliteParameter("@id", id)) as string;
            return xml == null ? null : Ler(xml);
        }

        /// <summary>
        /// Fills errorEntryList with page pageIndex (from 0) of pageSize entries, newest first, and
        /// returns how many entries the log holds.
        /// </summary>
        public int GetErrors(int pageIndex, int pageSize, IList<ErrorLogEntry> errorEntryList)
        {
            if (pageIndex < 0)
                throw new ArgumentOutOfRangeException(nameof(pageIndex));
            if (pageSize < 0)
                throw new ArgumentOutOfRangeException(nameof(pageSize));

            if (errorEntryList != null)
            {
                Executar("SELECT AllXml FROM Error ORDER BY TimeUtc DESC, rowid DESC LIMIT @quantos OFFSET @inicio", c =>
                {
                    using (var leitor = c.ExecuteReader())
                        while (leitor.Read())
                            errorEntryList.Add(Ler(leitor.GetString(0)));
                    return null;
                }, new SqliteParameter("@quantos", pageSize), new SqliteParameter("@inicio", pageIndex * pageSize));
            }
            return Convert.ToInt32(Executar("SELECT COUNT(*) FROM Error", c => c.ExecuteScalar()));
        }

        private object Executar(string sql, Func<SqliteCommand, object> execucao, params SqliteParameter[] parametros)
        {
            using (var conexao = new SqliteConnection(ConnectionString))
            using (var comando = new SqliteCommand(sql, conexao))
            {
                conexao.Open();
                comando.Parameters.AddRange(parametros);
                return execucao(comando);
            }
        }

        private ErrorLogEntry Ler(string allXml)
        {
            var xml = XElement.Parse(allXml);
            var error = new Error
            {
                HostName = (string)xml.Attribute("host"),
                Type = (string)xml.Attribute("type"),
                Message = (string)xml.Attribute("message"),
                Source = (string)xml.Attribute("source"),
                User = (string)xml.Attribute("user"),
                Time = DateTime.Parse((string)xml.Attribute("time"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToLocalTime(),
                Detail = (string)xml.Element("detail")
            };
            return new ErrorLogEntry(this, (string)xml.Attribute("errorId"), error);
        }
    }
}
