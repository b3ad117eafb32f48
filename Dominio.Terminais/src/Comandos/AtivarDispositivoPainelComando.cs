/*
 * Carries the codes the device activation handler reads: the device to activate, the device it
 * replaces, and the panel it is activated for.
 */
using InfraEstrutura.Geral;

namespace Dominio.Terminais.Comandos
{
    public class AtivarDispositivoPainelComando : Comando
    {
        public int CodigoDispositivo { get; set; }
        /// <summary>
        /// Zero means no device is replaced.
        /// </summary>
        public int CodigoDispositivoInstalado { get; set; }
        public int CodigoPainel { get; set; }
        public AtivarDispositivoPainelComando(int codigoDispositivo, int codigoDispositivoInstalado, int codigoPainel)
        {
            CodigoDispositivo = codigoDispositivo;
            CodigoDispositivoInstalado = codigoDispositivoInstalado;
            CodigoPainel = codigoPainel;
        }
    }
}
