/*
 * Groups a link code and a project code with the list of exclusion value objects they refer to.
 */
using System.Collections.Generic;
using Dominio.ListaExclusao.ObjetoValor;

namespace Area.Operacao.ViewModels.ListaExclusao
{
	public class ListaExclusaoViewModel
	{
		public int CodigoEnlace { get; set; }
		public int CodigoProjeto { get; set; }
		public List<ListaExclusaoOV> Lista { get; set; }
	}
}
