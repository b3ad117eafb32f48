/*
 * Describes a company's vertical table with a type code, and string flags Apagado and
 * PermiteFormas rather than bool.
 */
namespace Contexto.DemandaTarefa.Entidades.TabelasVerticais
{
    public class TabelaVerticalEntidade
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int CodigoTipo { get; set; }
        public string Apagado { get; set; }
        public int CodigoEmpresa { get; set; }
        public string PermiteFormas { get; set; }
    }
}
