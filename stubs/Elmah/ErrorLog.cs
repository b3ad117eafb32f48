// Stand-in for ELMAH's error log (package elmah, not served here): every error is written as one XML
// file, named by its UTC time, in the application's App_Data/Elmah.Errors folder, and can be read
// back one by one or a page at a time, newest first.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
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
        }

        public string LogPath { get; private set; }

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

            Directory.CreateDirectory(LogPath);
            var arquivo = string.Format(CultureInfo.InvariantCulture, "error-{0:yyyy'-'MM'-'ddHHmmssfffffff'Z'}-{1}.xml", tempo, id);
            xml.Save(Path.Combine(LogPath, arquivo));
            return id;
        }

        public ErrorLogEntry GetError(string id)
        {
            if (string.IsNullOrEmpty(id) || !Directory.Exists(LogPath))
                return null;

            var arquivo = Directory.GetFiles(LogPath, "error-*-" + id + ".xml").FirstOrDefault();
            return arquivo == null ? null : Ler(arquivo);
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
            if (!Directory.Exists(LogPath))
                return 0;

            var arquivos = Directory.GetFiles(LogPath, "error-*.xml")
                .OrderByDescending(a => Path.GetFileName(a), StringComparer.Ordinal)
                .ToList();

            if (errorEntryList != null)
            {
                foreach (var arquivo in arquivos.Skip(pageIndex * pageSize).Take(pageSize))
                    errorEntryList.Add(Ler(arquivo));
            }
            return arquivos.Count;
        }

        private ErrorLogEntry Ler(string arquivo)
        {
            var xml = XElement.Load(arquivo);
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
