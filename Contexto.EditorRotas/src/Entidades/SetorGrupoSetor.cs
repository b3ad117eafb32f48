/*
 * Plain data record that links a group code to a sector-operation code.
 */
namespace Contexto.EditorRotas.Entidades
{
    public class SetorGrupoSetor
    {
        public int Codigo { get; set; }
        public int CodigoGrupo { get; set; }
        public int CodigoSetorOperacao { get; set; }
    }
}
