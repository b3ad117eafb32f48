/*
 * Appends timestamped lines to hourly text files named yyyyMMdd_H.txt in a log folder, where the
 * hour is not padded, so 9 o'clock gives _9. All writes are guarded by one lock. Each Log(string)
 * call reopens the file for the current hour, so lines land in the right file when the hour
 * changes.
 */
namespace Client.Web.Log {
    using System;
    using System.IO;

    public static class Logger {
        private static string s_CaminhoLog = "c:\\avls\\logs\\iis";
        private static StreamWriter s_Stream;
        private static DateTime s_DataArquivo;
        private static object s_WriteLock = new object();

        /// <summary>
        /// Creates the folder if needed and opens the current hour's file, appending to it or
        /// creating it; on IOException it tries the same name with a _1 suffix.
        /// </summary>
        public static void Init()
        {
            if (!Directory.Exists(s_CaminhoLog))
                Directory.CreateDirectory(s_CaminhoLog);

            s_DataArquivo = DateTime.Now;

            string s_NomeArquivo = Path.Combine(s_CaminhoLog,
                s_DataArquivo.ToString("yyyyMMdd") + "_" + s_DataArquivo.Hour.ToString() + ".txt");

            try
            {
                if (File.Exists(s_NomeArquivo))
                    s_Stream = File.AppendText(s_NomeArquivo);
                else
                    s_Stream = File.CreateText(s_NomeArquivo);
                // AutoFlush writes each line straight to the file.
                s_Stream.AutoFlush = true;
            }
            catch (System.IO.IOException)
            {
                // file is locked
                s_NomeArquivo = Path.Combine(s_CaminhoLog,
                    s_DataArquivo.ToString("yyyyMMdd") + "_" + s_DataArquivo.Hour.ToString() + "_1.txt");

                if (File.Exists(s_NomeArquivo))
                    s_Stream = File.AppendText(s_NomeArquivo);
                else
                    s_Stream = File.CreateText(s_NomeArquivo);
                s_Stream.AutoFlush = true;
            }
        }

        public static void Dispose() {
            try {
                if (s_Stream != null) {
                    s_Stream.Close();
                    s_Stream.Dispose();
                }
            }
            catch { }
        }

        /// <summary>
        /// Replaces the log folder for all later calls, then opens the file, writes one line and
        /// closes it.
        /// </summary>
        public static void Log(string mensagem, string path)
        {
            lock (s_WriteLock)
            {
                s_CaminhoLog = path;
                Init();

                if (s_Stream != null)
                {
                    // Write errors are swallowed so a failed write does not reach the caller.
                    try
                    {
                        mensagem = DateTime.Now.ToString("HH:mm:ss.fff") + ": " + mensagem;
                        s_Stream.WriteLine(mensagem);
                    }
                    catch { }
                }

                Dispose();
            }
        }

        /// <summary>
        /// Does nothing until some call has opened a stream; otherwise it closes and reopens the
        /// file to follow the current hour before writing.
        /// </summary>
        public static void Log(string mensagem) {
            lock (s_WriteLock) {
                if (s_Stream == null)
                    return;

                Dispose();
                Init();

                if (s_Stream != null) {
                    try {
                        mensagem = DateTime.Now.ToString("HH:mm:ss.fff") + ": " + mensagem;
                        s_Stream.WriteLine(mensagem);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Builds the type name, an optional ": message", a CRLF, then the stack trace.
        /// </summary>
        public static void Log(Exception ex) {
            string message = ex.GetType().Name;

            if (!String.IsNullOrEmpty(ex.Message))
                message += ": " + ex.Message;

            message += "\r\n" + ex.StackTrace;
            
            Log(message);
        }

        public static void Debug(string mensagem) {
            Log(mensagem);
        }
    }
}
