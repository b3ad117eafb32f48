/*
 * Pairs a line code with screenshot bytes for the data-layer AtualizaScreenshotLinha call.
 */
namespace Dominio.EditorLinhas.Comandos
{
    public class AtualizaScreenshotLinhaComando
    {
        public int CodigoLinha { get; set; }

        public byte[] Screenshot { get; set; }
    }
}
