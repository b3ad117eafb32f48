/*
 * Holds one exclusion-list entry (its code, entity group and project), sent in lists when saving.
 */
namespace Dominio.ListaExclusao.ObjetoValor
{
    public class ListaExclusaoOV
    {
        public int Codigo { get; set; }
        public int CodigoGrupoEntidade { get; set; }
        public int CodigoProjeto { get; set; }
    }
}
