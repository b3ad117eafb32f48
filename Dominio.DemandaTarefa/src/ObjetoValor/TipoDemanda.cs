/*
 * Pairs a demand type name with a count of demands.
 */
namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class TipoDemanda
    {
        public int Quantidade { get; set; }
        public string Tipo { get; set; }
    }
}
