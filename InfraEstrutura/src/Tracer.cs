/*
 * Writes diagnostic lines to System.Diagnostics.Trace only when the GerarTraceMQSignalR app
 * setting parses as true. Each public overload checks that flag first. It then flattens an
 * exception chain and any extra strings into lines for WriteTrace. WriteTrace prints the
 * timestamped message, then each line separately.
 */
using System;
using System.Diagnostics;
using System.Configuration;
using System.Collections.Generic;

namespace InfraEstrutura
{
    public class Tracer
    {
        private static bool? gerarTraceMQSignalR { get; set; }

        public static void WriteTraceMQSignalR(string mensagem, Exception ex, params string[] mensagens)
        {
            if (IsGerarTraceMQSignalR())
            {
                List<string> _mensagens = TrataException(ex);
                // Exception lines come first, followed by the caller's strings.
                _mensagens.AddRange(mensagens);
                WriteTrace(mensagem, _mensagens.ToArray());
            }
        }

        public static void WriteTraceMQSignalR(string mensagem, Exception ex)
        {
            if (IsGerarTraceMQSignalR())
                WriteTrace(mensagem, TrataException(ex).ToArray());
        }

        public static void WriteTraceMQSignalR(string mensagem, params string[] mensagens)
        {
            if (IsGerarTraceMQSignalR())
                WriteTrace(mensagem, mensagens);
        }

        private static bool IsGerarTraceMQSignalR()
        {
            // The setting is read once and cached for the process. A missing or unparsable value
            // is cached as false, and later config changes are not seen.
            if (!gerarTraceMQSignalR.HasValue)
            {
                bool aux;
                if (Boolean.TryParse(ConfigurationManager.AppSettings["GerarTraceMQSignalR"], out aux))
                    gerarTraceMQSignalR = aux;
                else
                    gerarTraceMQSignalR = false;
            }

            return gerarTraceMQSignalR.Value;
        }

        private static void WriteTrace(string mensagem, params string[] mensagens)
        {
            Trace.WriteLine(DateTime.Now.ToString() + " - " + mensagem);
            foreach (string _mensagem in mensagens)
                Trace.WriteLine(_mensagem);
        }

        private static List<string> TrataException(Exception ex)
        {
            List<string> _trace = new List<string>();
            _trace.Add("Exception: " + ex.Message);
            _trace.Add("StackTrace: " + ex.StackTrace);

            // Recurses down InnerException, so each nested exception appends its own message and
            // stack-trace pair after its outer one.
            if (ex.InnerException != null)
                _trace.AddRange(TrataException(ex.InnerException));

            return _trace;
        }

    }
}
