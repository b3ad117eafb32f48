/*
 * Cached alarm/event entry with its code, Descricao and Critico text.
 */
namespace Dominio.Comum.ObjetoValor
{
    public class AlarmeEventoCache
    {
        public int CodigoAlarmeEvento { get; set; }
        public string Descricao { get; set; }
        public string Critico { get; set; }
    }
}
