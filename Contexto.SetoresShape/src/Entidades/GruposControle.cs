/*
 * Plain row for a control group: code, description, company code and the text fields Multigrupo
 * and Apagado.
 */
namespace Contexto.SetoresShape.Entidades
{
    public class GruposControle
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Multigrupo { get; set; }
        public string Apagado { get; set; }
        public int CodigoEmpresa { get; set; }
        public string ChaveEstrangeira { get; set; } 
    }
}
