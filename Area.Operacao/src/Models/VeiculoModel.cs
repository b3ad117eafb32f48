/*
 * Pairs a vehicle's numeric code with its textual identifier.
 */
namespace Area.Operacao.Models
{
    public class VeiculoModel
    {
        public int Codigo { get; set; }
        public string Identificador { get; set; }
    }
}
