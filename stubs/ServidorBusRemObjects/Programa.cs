// Stand-in for the Delphi bus server (the RemObjects SDK tracking server), which cannot be had: a
// console program listening on http://127.0.0.1:10151/ (the default of the EndpointServidorBus
// setting; another address may be given as the first argument). Each POST carries one BinMessage
// from the RemObjects.SDK stand-in's channel; the call is answered by EstadoBus and the answer goes
// back as a BinMessage. A GET tells what the server holds.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using RemObjects.SDK;

namespace ServidorBusRemObjects
{
    public static class Programa
    {
        private const int TamanhoMaximo = 1024 * 1024 * 1024;

        public static void Main(string[] args)
        {
            var endereco = args.Length > 0 ? args[0] : "http://127.0.0.1:10151/";
            var estado = new EstadoBus();
            var ouvinte = new HttpListener();
            ouvinte.Prefixes.Add(endereco);
            ouvinte.Start();
            Console.WriteLine("ServidorBusRemObjects: " + endereco);

            while (ouvinte.IsListening)
            {
                var contexto = ouvinte.GetContext();
                ThreadPool.QueueUserWorkItem(x => Atender(contexto, estado));
            }
        }

        private static void Atender(HttpListenerContext contexto, EstadoBus estado)
        {
            var situacao = 200;
            var tipo = "application/octet-stream";
            byte[] corpo;
            try
            {
                corpo = contexto.Request.HttpMethod == "POST" ? Responder(contexto.Request.InputStream, estado) : Encoding.UTF8.GetBytes(estado.Resumo());
                if (contexto.Request.HttpMethod != "POST")
                    tipo = "text/plain; charset=utf-8";
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                situacao = 400;
                tipo = "text/plain; charset=utf-8";
                corpo = Encoding.UTF8.GetBytes(ex.Message);
            }

            try
            {
                contexto.Response.StatusCode = situacao;
                contexto.Response.ContentType = tipo;
                contexto.Response.ContentLength64 = corpo.Length;
                contexto.Response.OutputStream.Write(corpo, 0, corpo.Length);
                contexto.Response.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                contexto.Response.Abort();
            }
        }

        /// <summary>
        /// Reads the call, has EstadoBus answer it (a failure of the call becomes an error answer)
        /// and gives the answer's bytes.
        /// </summary>
        private static byte[] Responder(Stream pedido, EstadoBus estado)
        {
            var mensagem = new BinMessage { MaxMessageSize = TamanhoMaximo, MaxDecompressedMessageSize = TamanhoMaximo };
            mensagem.ReadFromStream(pedido);
            var chamada = mensagem.InterfaceName + "." + mensagem.MessageName;
            try
            {
                estado.Atender(mensagem);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(chamada + ": " + ex);
                mensagem.InitializeErrorMessage(ex.Message);
            }
            using (var resposta = new MemoryStream())
            {
                mensagem.WriteToStream(resposta);
                return resposta.ToArray();
            }
        }
    }
}
