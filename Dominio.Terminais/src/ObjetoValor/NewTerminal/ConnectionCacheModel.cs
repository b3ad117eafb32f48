/*
 * Cached values for one connection: a CodigoFcv, the current enlace and two inside-terminal flags.
 */
namespace Dominio.Terminais.ObjetoValor.NewTerminal
{
    public class ConnectionCacheModel
    {
        public int CodigoFcv { get; set; }

        public int EnlaceAtual { get; set; }

        public bool DentroTerminal { get; set; }

        public bool PainelInfoDentroTerminal { get; set; }
    }
}
