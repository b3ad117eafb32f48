/*
 * Carries the code of the device to deactivate, plus an optional panel code.
 */
using InfraEstrutura.Geral;

namespace Dominio.Terminais.Comandos
{
    public class DesativarDispositivoComando : Comando
    {
        /// <summary>
        /// codigoPainel defaults to 0, and the device deactivation handler reads only
        /// CodigoDispositivo.
        /// </summary>
        public DesativarDispositivoComando(int codigoDispositivo, int codigoPainel = 0)
        {
            this.CodigoDispositivo = codigoDispositivo;
            this.CodigoPainel = codigoPainel;
        }
        public int CodigoDispositivo { get; set; }
        public int CodigoPainel { get; set; }
    }
}
