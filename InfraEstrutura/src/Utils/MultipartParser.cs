using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace InfraEstrutura.Utils
{
    /// <summary>
    /// Reads the first file of a multipart/form-data body: its name, content type and bytes.
    /// Success stays false when the body holds no part with a filename.
    /// </summary>
    public class MultipartParser
    {
        #region Propriedades

        public bool Success { get; private set; }
        public string ContentType { get; private set; }
        public string Filename { get; private set; }
        public byte[] FileContents { get; private set; }

        #endregion

        public MultipartParser(Stream stream)
        {
            Parse(stream);
        }

        /// <summary>
        /// The whole body is held in memory, both as bytes and as text.
        /// </summary>
        private void Parse(Stream stream)
        {
            byte[] dados;
            using (var memoria = new MemoryStream())
            {
                stream.CopyTo(memoria);
                dados = memoria.ToArray();
            }

            // ISO-8859-1 maps each byte to one char, so positions in the text are byte offsets.
            var texto = Encoding.GetEncoding(28591).GetString(dados);

            // The first line is the boundary line, e.g. "--abc". A body with no CRLF, or with an
            // empty first line, yields nothing.
            var fimDelimitador = texto.IndexOf("\r\n", StringComparison.Ordinal);
            if (fimDelimitador <= 0)
                return;

            var delimitador = texto.Substring(0, fimDelimitador);
            var inicioParte = 0;

            while (true)
            {
                var posicaoDelimitador = texto.IndexOf(delimitador, inicioParte, StringComparison.Ordinal);
                if (posicaoDelimitador < 0)
                    return;

                // Plus 2 skips the CRLF after the boundary: a boundary of length 5 at offset 0
                // puts the header at 7.
                var inicioCabecalho = posicaoDelimitador + delimitador.Length + 2;
                var fimCabecalho = texto.IndexOf("\r\n\r\n", inicioCabecalho, StringComparison.Ordinal);
                if (inicioCabecalho > texto.Length || fimCabecalho < 0)
                    return;

                // Plus 4 skips the blank line that ends the part header.
                var inicioConteudo = fimCabecalho + 4;
                // The content stops before the CRLF that precedes the next boundary, so that CRLF
                // is not part of the file.
                var fimConteudo = texto.IndexOf("\r\n" + delimitador, inicioConteudo, StringComparison.Ordinal);
                if (fimConteudo < 0)
                    return;

                // The header is decoded as UTF-8 from the raw bytes so non-ASCII filenames
                // survive. The text offsets are valid byte offsets here.
                var cabecalho = Encoding.UTF8.GetString(dados, inicioCabecalho, fimCabecalho - inicioCabecalho);
                var nomeArquivo = Regex.Match(cabecalho, "filename=\"(?<nome>[^\"]*)\"", RegexOptions.IgnoreCase);

                if (nomeArquivo.Success)
                {
                    // Multiline lets ^ match the Content-Type line anywhere in the header, not
                    // only at its start.
                    var tipo = Regex.Match(cabecalho, @"^Content-Type:\s*(?<tipo>[^\r\n]+)", RegexOptions.IgnoreCase | RegexOptions.Multiline);

                    Filename = nomeArquivo.Groups["nome"].Value;
                    ContentType = tipo.Success ? tipo.Groups["tipo"].Value.Trim() : string.Empty;
                    FileContents = new byte[fimConteudo - inicioConteudo];
                    Buffer.BlockCopy(dados, inicioConteudo, FileContents, 0, FileContents.Length);
                    Success = true;
                    return;
                }

                // A part without a filename is skipped; plus 2 moves past the CRLF to the next
                // boundary.
                inicioParte = fimConteudo + 2;
            }
        }
    }
}
