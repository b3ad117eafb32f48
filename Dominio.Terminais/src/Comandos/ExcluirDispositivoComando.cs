/*
 * Carries the device code that the deletion handler loads, checks for live panel links and flags
 * as deleted.
 */
using InfraEstrutura.Geral;

namespace Dominio.Terminais.Comandos
{
    public class ExcluirDispositivoComando : Comando
    {
        public ExcluirDispositivoComando(int codigoDispositivo)
        {
            CodigoDispositivo = codigoDispositivo;
        }
        public int CodigoDispositivo { get; set; }
    }
}
