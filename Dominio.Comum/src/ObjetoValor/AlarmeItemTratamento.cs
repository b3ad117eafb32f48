/*
 * Carries three integer alarm codes as plain properties, with no behaviour.
 */
namespace Dominio.Comum.ObjetoValor
{
    public class AlarmeItemTratamento
    {
        public int CodigoAlarmeTratado { get; set; }
        public int CodigoAlarmeEditado { get; set; }
        public int CodigoAlarmeNovo { get; set; }
    }
}
