// Stands in for RemObjects SDK's BinMessage: the message's JSON envelope, in UTF-8, gzip-compressed.
// MaxMessageSize bounds the bytes on the wire and MaxDecompressedMessageSize the envelope once
// decompressed; a message past either is refused.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RemObjects.SDK
{
    /// <summary>
    /// The envelope is JSON here, unlike RemObjects SDK's BinMessage, which streams its own binary
    /// format; data written by one cannot be read by the other.
    /// </summary>
    public class BinMessage : Message
    {
        public BinMessage()
        {
            RecordStrictOrder = true;
            MaxMessageSize = 1024 * 1024;
            MaxDecompressedMessageSize = 1024 * 1024;
        }

        public int MaxMessageSize { get; set; }

        public int MaxDecompressedMessageSize { get; set; }

        protected override void Codificar(JObject envelope, Stream destino)
        {
            var texto = Encoding.UTF8.GetBytes(envelope.ToString(Formatting.None));
            if (texto.Length > MaxDecompressedMessageSize)
                throw new InvalidOperationException(string.Format("Mensagem de {0} bytes passa de MaxDecompressedMessageSize ({1}).", texto.Length, MaxDecompressedMessageSize));

            using (var compactado = new MemoryStream())
            {
                using (var gzip = new GZipStream(compactado, CompressionMode.Compress, true))
                    gzip.Write(texto, 0, texto.Length);
                if (compactado.Length > MaxMessageSize)
                    throw new InvalidOperationException(string.Format("Mensagem de {0} bytes passa de MaxMessageSize ({1}).", compactado.Length, MaxMessageSize));
                compactado.Position = 0;
                compactado.CopyTo(destino);
            }
        }

        protected override JObject Decodificar(Stream origem)
        {
            var compactado = new MemoryStream();
            origem.CopyTo(compactado);
            if (compactado.Length > MaxMessageSize)
                throw new InvalidOperationException(string.Format("Mensagem de {0} bytes passa de MaxMessageSize ({1}).", compactado.Length, MaxMessageSize));
            compactado.Position = 0;

            var texto = new MemoryStream();
            using (var gzip = new GZipStream(compactado, CompressionMode.Decompress))
            {
                var bloco = new byte[8192];
                int lidos;
                while ((lidos = gzip.Read(bloco, 0, bloco.Length)) > 0)
                {
                    if (texto.Length + lidos > MaxDecompressedMessageSize)
                        throw new InvalidOperationException(string.Format("Mensagem descompactada passa de MaxDecompressedMessageSize ({0}).", MaxDecompressedMessageSize));
                    texto.Write(bloco, 0, lidos);
                }
            }
            texto.Position = 0;

            using (var leitor = new JsonTextReader(new StreamReader(texto, Encoding.UTF8)) { DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind })
                return JObject.Load(leitor);
        }
    }
}
