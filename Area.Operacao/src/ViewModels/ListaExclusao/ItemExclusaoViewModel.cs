/*
 * Carries an exclusion item's code, its entity group code and its project code.
 */
namespace Area.Operacao.ViewModels.ListaExclusao
{
	public class ItemExclusaoViewModel
	{
		public int Codigo { get; set; }
		public int CodigoGrupoEntidade { get; set; }
		public int CodigoProjeto { get; set; }
	}
}
