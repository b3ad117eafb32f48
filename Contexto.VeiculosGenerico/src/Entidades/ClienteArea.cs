/*
 * Client area row holding a client code plus macro-sector and sector codes, either of which may be
 * null.
 */
namespace Contexto.VeiculosGenerico.Entidades
{
    public class ClienteArea
    {
        public int Codigo { get; set; }
        public int CodigoCliente { get; set; }
        public int? CodigoMacroSetor { get; set; }
        public int? CodigoSetor { get; set; }
        public string Apagado { get; set; }
    }
}
