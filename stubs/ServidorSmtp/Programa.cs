// Stand-in for the outside mail server (SMTP) of the forgotten-password e-mail, which names no real
// account here: a console program listening on 127.0.0.1 (port, message folder and certificate given as
// arguments; start.sh passes 10025, run/logs/smtp and run/smtp/localhost.pfx). It answers EHLO, STARTTLS
// (the sender always asks for it), MAIL, RCPT, DATA, RSET, NOOP and QUIT, and writes each message it
// accepts, as received, to one .eml file of the folder.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace ServidorSmtp
{
    public static class Programa
    {
        public static void Main(string[] args)
        {
            var porta = args.Length > 0 ? int.Parse(args[0]) : 10025;
            var pasta = Path.GetFullPath(args.Length > 1 ? args[1] : "smtp");
            var certificado = new X509Certificate2(args.Length > 2 ? args[2] : "localhost.pfx", "");
            Directory.CreateDirectory(pasta);

            var ouvinte = new TcpListener(IPAddress.Loopback, porta);
            ouvinte.Start();
            Console.WriteLine("ServidorSmtp: 127.0.0.1:" + porta + " -> " + pasta);
            while (true)
            {
                var cliente = ouvinte.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(x => Atender(cliente, pasta, certificado));
            }
        }

        private static void Atender(TcpClient cliente, string pasta, X509Certificate2 certificado)
        {
            try
            {
                using (cliente)
                {
                    Stream fluxo = cliente.GetStream();
                    var leitor = new StreamReader(fluxo, Encoding.ASCII);
                    Escrever(fluxo, "220 localhost SMTP");
                    string remetente = null, destinatarios = "", linha;
                    while ((linha = leitor.ReadLine()) != null)
                    {
                        // Verbs are matched on their first four letters only, so any line
                        // beginning with STAR starts TLS; a real SMTP server matches the whole
                        // verb.
                        var comando = linha.Length >= 4 ? linha.Substring(0, 4).ToUpperInvariant() : linha.ToUpperInvariant();
                        if (comando == "EHLO" || comando == "HELO")
                            Escrever(fluxo, fluxo is SslStream ? "250 localhost" : "250-localhost\r\n250 STARTTLS");
                        else if (comando == "STAR")
                        {
                            Escrever(fluxo, "220 pronto para TLS");
                            var seguro = new SslStream(fluxo, false);
                            seguro.AuthenticateAsServer(certificado, false, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, false);
                            fluxo = seguro;
                            leitor = new StreamReader(fluxo, Encoding.ASCII);
                            remetente = null;
                            destinatarios = "";
                        }
                        else if (comando == "MAIL")
                        {
                            remetente = linha.Substring(linha.IndexOf(':') + 1).Trim();
                            destinatarios = "";
                            Escrever(fluxo, "250 OK");
                        }
                        else if (comando == "RCPT")
                        {
                            // The recipient is kept even when the reply is 503, while a real SMTP
                            // server keeps only the recipients it answered 250 to.
                            destinatarios += linha.Substring(linha.IndexOf(':') + 1).Trim() + " ";
                            Escrever(fluxo, remetente == null ? "503 MAIL primeiro" : "250 OK");
                        }
                        else if (comando == "DATA")
                        {
                            if (remetente == null || destinatarios == "")
                            {
                                Escrever(fluxo, "503 MAIL e RCPT primeiro");
                                continue;
                            }
                            Escrever(fluxo, "354 termine com <CRLF>.<CRLF>");
                            var mensagem = new StringBuilder();
                            while ((linha = leitor.ReadLine()) != null && linha != ".")
                                mensagem.Append(linha.StartsWith("..") ? linha.Substring(1) : linha).Append("\r\n");
                            var arquivo = Path.Combine(pasta, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".eml");
                            File.WriteAllText(arquivo, "X-Smtp-From: " + remetente + "\r\nX-Smtp-To: " + destinatarios.Trim() + "\r\n" + mensagem, Encoding.ASCII);
                            Console.WriteLine("mensagem de " + remetente + " para " + destinatarios.Trim() + ": " + arquivo);
                            remetente = null;
                            destinatarios = "";
                            Escrever(fluxo, "250 OK");
                        }
                        else if (comando == "RSET")
                        {
                            remetente = null;
                            destinatarios = "";
                            Escrever(fluxo, "250 OK");
                        }
                        else if (comando == "NOOP")
                            Escrever(fluxo, "250 OK");
                        else if (comando == "QUIT")
                        {
                            Escrever(fluxo, "221 tchau");
                            return;
                        }
                        else
                            Escrever(fluxo, "502 comando não atendido");
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }
        }

        private static void Escrever(Stream fluxo, string resposta)
        {
            var bytes = Encoding.ASCII.GetBytes(resposta + "\r\n");
            fluxo.Write(bytes, 0, bytes.Length);
            fluxo.Flush();
        }
    }
}
