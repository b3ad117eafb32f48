// Part of the stand-in for Apache.NMS.ActiveMQ: one STOMP 1.1 frame (command, headers, body), as
// read from and written to the broker's STOMP connector.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Apache.NMS.ActiveMQ
{
    internal class QuadroStomp
    {
        #region Atributos

        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        public string Comando { get; }

        public Dictionary<string, string> Cabecalhos { get; } = new Dictionary<string, string>();

        public byte[] Corpo { get; set; } = new byte[0];

        #endregion

        public QuadroStomp(string comando)
        {
            Comando = comando;
        }

        /// <summary>
        /// Null when the frame has no header of that name.
        /// </summary>
        public string this[string nome]
        {
            get { return Cabecalhos.TryGetValue(nome, out var valor) ? valor : null; }
            set { Cabecalhos[nome] = value; }
        }

        #region Escrita

        public byte[] ParaBytes()
        {
            var texto = new StringBuilder(Comando).Append('\n');
            foreach (var cabecalho in Cabecalhos)
                texto.Append(Escapar(cabecalho.Key)).Append(':').Append(Escapar(cabecalho.Value)).Append('\n');
            texto.Append('\n');

            var saida = new MemoryStream();
            var cabeca = Utf8.GetBytes(texto.ToString());
            saida.Write(cabeca, 0, cabeca.Length);
            saida.Write(Corpo, 0, Corpo.Length);
            saida.WriteByte(0);
            return saida.ToArray();
        }

        /// <summary>
        /// CONNECT and CONNECTED frames carry their headers without escapes.
        /// </summary>
        private string Escapar(string valor)
        {
            if (Comando == "CONNECT" || Comando == "CONNECTED")
                return valor;
            return valor.Replace("\\", "\\\\").Replace("\n", "\\n").Replace(":", "\\c");
        }

        #endregion

        #region Leitura

        /// <summary>
        /// Reads the next frame; null when the broker closed the connection between frames. Empty
        /// lines before a frame are heart-beats and are skipped.
        /// </summary>
        public static QuadroStomp Ler(Stream fluxo)
        {
            string linha;
            do
            {
                linha = LerLinha(fluxo);
                if (linha == null)
                    return null;
            } while (linha.Length == 0);

            var quadro = new QuadroStomp(linha);
            while ((linha = LerLinha(fluxo)) != null && linha.Length > 0)
            {
                var separador = linha.IndexOf(':');
                if (separador < 0)
                    throw new InvalidDataException("Cabeçalho STOMP sem ':' no quadro " + quadro.Comando + ": " + linha);
                var nome = quadro.Desescapar(linha.Substring(0, separador));
                // Repeated headers: the first one counts.
                if (!quadro.Cabecalhos.ContainsKey(nome))
                    quadro.Cabecalhos[nome] = quadro.Desescapar(linha.Substring(separador + 1));
            }
            if (linha == null)
                throw new EndOfStreamException("A conexão terminou no meio do quadro " + quadro.Comando + ".");

            var tamanho = quadro["content-length"];
            if (tamanho != null)
            {
                quadro.Corpo = LerBytes(fluxo, int.Parse(tamanho));
                if (fluxo.ReadByte() != 0)
                    throw new InvalidDataException("Quadro " + quadro.Comando + " sem o byte nulo depois do corpo.");
            }
            else
            {
                var corpo = new MemoryStream();
                int b;
                while ((b = fluxo.ReadByte()) != 0)
                {
                    if (b < 0)
                        throw new EndOfStreamException("A conexão terminou no meio do corpo do quadro " + quadro.Comando + ".");
                    corpo.WriteByte((byte)b);
                }
                quadro.Corpo = corpo.ToArray();
            }
            return quadro;
        }

        private string Desescapar(string valor)
        {
            if (Comando == "CONNECTED" || valor.IndexOf('\\') < 0)
                return valor;

            var texto = new StringBuilder(valor.Length);
            for (var i = 0; i < valor.Length; i++)
            {
                if (valor[i] != '\\' || i + 1 == valor.Length)
                {
                    texto.Append(valor[i]);
                    continue;
                }
                var seguinte = valor[++i];
                texto.Append(seguinte == 'n' ? '\n' : seguinte == 'c' ? ':' : seguinte == 'r' ? '\r' : seguinte);
            }
            return texto.ToString();
        }

        /// <summary>
        /// A line ends at LF, with an optional CR before it; null at end of stream before any byte.
        /// </summary>
        private static string LerLinha(Stream fluxo)
        {
            var linha = new MemoryStream();
            int b;
            while ((b = fluxo.ReadByte()) != '\n')
            {
                if (b < 0)
                {
                    if (linha.Length == 0)
                        return null;
                    throw new EndOfStreamException("A conexão terminou no meio de uma linha STOMP.");
                }
                linha.WriteByte((byte)b);
            }
            var bytes = linha.ToArray();
            var tamanho = bytes.Length > 0 && bytes[bytes.Length - 1] == '\r' ? bytes.Length - 1 : bytes.Length;
            return Utf8.GetString(bytes, 0, tamanho);
        }

        private static byte[] LerBytes(Stream fluxo, int quantidade)
        {
            var bytes = new byte[quantidade];
            var lidos = 0;
            while (lidos < quantidade)
            {
                var n = fluxo.Read(bytes, lidos, quantidade - lidos);
                if (n <= 0)
                    throw new EndOfStreamException("A conexão terminou no meio do corpo de um quadro STOMP.");
                lidos += n;
            }
            return bytes;
        }

        #endregion
    }
}
