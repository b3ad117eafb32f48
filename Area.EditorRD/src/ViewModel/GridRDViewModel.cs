/*
 * Carries the main RD grid module to the page. Its template, Knockout view model name, module id
 * and title are constants. The settable data holds the RDItemGrid grid, its filter, a total count
 * and a list of take values.
 */
using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Grid;
using Dominio.EditorRD.ObjetoValor;
using System.Collections.Generic;

namespace Area.EditorRD.ViewModel
{
	public class GridRDViewModel
	{
		public string Template
		{
			get { return "grid-rds-principal-tpl"; }
		}

		public string ViewModelKnockout
		{
			get { return "ModuloGridGrid"; }
		}

		public string ModuloId
		{
			get { return "ModuloGridGrid"; }
		}

		public string Titulo
		{
			get { return "Disponíveis"; }
		}

		public GridDalnolia<RDItemGrid> Grid { get; set; }

		public FiltroDalnolia Filtro { get; set; }

		public int QuantidadeTotal { get; set; }

		public List<int> ListaTakes { get; set; }


	}
}
