/*
 * Links a reference, by its code, to a sector or to a macro sector. Either of those codes may be
 * null.
 */
namespace Contexto.Setores.Entidades
{
    public class ReferenciaArea
    {
        public int Codigo { get; set; }
        public int CodigoReferencia { get; set; }
        public int? CodigoSetor { get; set; }
        public int? CodigoMacroSetor { get; set; }
        public string Apagado { get; set; }

    }
}
