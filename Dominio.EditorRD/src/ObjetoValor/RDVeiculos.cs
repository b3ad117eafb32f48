/*
 * Holds a vehicle's code, identifier, description and license plate.
 */
namespace Dominio.EditorRD.ObjetoValor
{
    public class RDVeiculos
    {
        public int Codigo { get; set; }

        public string Identificador { get; set; }

        public string Descricao { get; set; }

        public string Placa { get; set; }
    }
}
