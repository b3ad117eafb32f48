// Stand-in for ELMAH's Error (package elmah, not served here): what one error log entry keeps of an
// exception, with the machine, the user and the time it was recorded.
using System;
using System.Threading;

namespace Elmah
{
    public class Error
    {
        public Error(Exception e)
        {
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            Exception = e;
            Type = e.GetType().FullName;
            Message = e.Message;
            Source = e.Source;
            Detail = e.ToString();
            HostName = Environment.MachineName;
            User = Thread.CurrentPrincipal?.Identity?.Name ?? string.Empty;
            Time = DateTime.Now;
        }

        internal Error()
        {
        }

        /// <summary>
        /// Null for an entry read back from the log.
        /// </summary>
        public Exception Exception { get; private set; }
        public string Type { get; internal set; }
        public string Message { get; internal set; }
        public string Source { get; internal set; }
        public string Detail { get; internal set; }
        public string HostName { get; internal set; }
        public string User { get; internal set; }
        public DateTime Time { get; internal set; }
    }
}
