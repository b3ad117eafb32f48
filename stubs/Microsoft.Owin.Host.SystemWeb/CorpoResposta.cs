// Stand-in for Microsoft.Owin.Host.SystemWeb (not served here): the OWIN response body over the ASP.NET
// response. The status and headers of the OWIN environment go out before the first byte.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace Microsoft.Owin.Host.SystemWeb
{
    /// <summary>
    /// WriteAsync and FlushAsync ignore the cancellation token and run synchronously. The base
    /// Stream instead returns a canceled task when the token is already canceled.
    /// </summary>
    internal class CorpoResposta : Stream
    {
        private readonly HttpResponse resposta;
        private bool cabecalhosEnviados;

        public CorpoResposta(HttpResponse resposta)
        {
            this.resposta = resposta;
        }

        public IDictionary<string, object> Ambiente { get; set; }

        public void EnviarCabecalhos()
        {
            if (cabecalhosEnviados)
                return;
            cabecalhosEnviados = true;

            resposta.StatusCode = (int)Ambiente["owin.ResponseStatusCode"];
            object frase;
            if (Ambiente.TryGetValue("owin.ResponseReasonPhrase", out frase) && frase != null)
                resposta.StatusDescription = (string)frase;
            foreach (var cabecalho in (IDictionary<string, string[]>)Ambiente["owin.ResponseHeaders"])
            {
                if (string.Equals(cabecalho.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                    resposta.ContentType = cabecalho.Value[0];
                else
                    foreach (string valor in cabecalho.Value)
                        resposta.AppendHeader(cabecalho.Key, valor);
            }
        }

        /// <summary>
        /// Cada escrita vai ao cliente sem esperar o fim (server-sent events); o nginx à frente também não a retém.
        /// </summary>
        public void DesligarBuffer()
        {
            resposta.BufferOutput = false;
            resposta.AppendHeader("X-Accel-Buffering", "no");
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            EnviarCabecalhos();
            resposta.OutputStream.Write(buffer, offset, count);
        }

        public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            Write(buffer, offset, count);
            return Task.CompletedTask;
        }

        public override void Flush()
        {
            EnviarCabecalhos();
            resposta.Flush();
        }

        public override Task FlushAsync(CancellationToken cancellationToken)
        {
            Flush();
            return Task.CompletedTask;
        }

        public override bool CanRead => false;

        public override bool CanSeek => false;

        public override bool CanWrite => true;

        public override long Length => throw new NotSupportedException();

        public override long Position
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
