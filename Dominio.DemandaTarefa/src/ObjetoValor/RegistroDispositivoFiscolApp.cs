/*
 * Pairs a device name with its registration identifier.
 */
namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class RegistroDispositivoFiscolApp
    {
        public string Dispositivo { get; set; }
        public string RegistrationId { get; set; }
    }
}
