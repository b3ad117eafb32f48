// Stand-in for SharpRaven's RavenClient (package SharpRaven, a Sentry client): Sentry cannot be
// reached here, so Capture sends nothing; it builds the JSON event that would have gone to the DSN,
// writes it to the trace and keeps the latest ones in memory (RavenClient.Enviados).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json;
using SharpRaven.Data;

namespace SharpRaven
{
    public class RavenClient
    {
        private const int MaximoGuardados = 1000;
        private static readonly LinkedList<string> _enviados = new LinkedList<string>();

        public RavenClient(string dsn)
        {
            Dsn = dsn;
        }

        public string Dsn { get; private set; }

        public string Release { get; set; }

        /// <summary>
        /// JSON of the events that would have been sent, oldest first (the last 1000).
        /// </summary>
        public static IList<string> Enviados
        {
            get
            {
                lock (_enviados)
                    return _enviados.ToList();
            }
        }

        /// <summary>
        /// Returns the event id.
        /// </summary>
        public string Capture(SentryEvent @event)
        {
            if (@event == null)
                throw new ArgumentNullException(nameof(@event));

            var id = Guid.NewGuid().ToString("N");
            var excecao = @event.Exception;
            var json = JsonConvert.SerializeObject(new
            {
                event_id = id,
                projeto = Projeto(Dsn),
                release = Release,
                timestamp = DateTime.UtcNow.ToString("o"),
                level = "error",
                tags = @event.Tags,
                exception = excecao == null ? null : new
                {
                    type = excecao.GetType().FullName,
                    value = excecao.Message,
                    module = excecao.Source,
                    stacktrace = excecao.StackTrace
                }
            });

            lock (_enviados)
            {
                _enviados.AddLast(json);
                if (_enviados.Count > MaximoGuardados)
                    _enviados.RemoveFirst();
            }
            Trace.WriteLine(json, "Sentry");
            return id;
        }

        /// <summary>
        /// The DSN without its key, so the key is neither traced nor kept.
        /// </summary>
        private static string Projeto(string dsn)
        {
            Uri uri;
            if (!Uri.TryCreate(dsn, UriKind.Absolute, out uri))
                return null;
            return new UriBuilder(uri) { UserName = string.Empty, Password = string.Empty }.Uri.ToString();
        }
    }
}
