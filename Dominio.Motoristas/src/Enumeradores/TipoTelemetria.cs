/*
 * A single telemetry kind; its value 2 is GetTipoTelemetria's default.
 */
namespace Dominio.Motoristas.Enumeradores
{
    public enum TipoTelemetria
    {
        Motorista = 2
    }
}
