/*
 * Cached vehicle record holding a code, identifier, plate, description and type code.
 */
namespace Dominio.Comum.ObjetoValor
{
    public class VeiculoCache
    {
        public int Codigo { get; set; }
        public string Identificador { get; set; }
        public string Placa { get; set; }
        public string Descricao { get; set; }
        public int CodigoTipo { get; set; }
    }
}
