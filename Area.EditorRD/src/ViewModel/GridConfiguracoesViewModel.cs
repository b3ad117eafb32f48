/*
 * Describes the configurations grid module to the client: a fixed template id, Knockout view model
 * name, module id and title, plus the grid of ConfiguracaoRD rows.
 */
using Aplicacao.Geral.Componente.Grid;
using Dominio.EditorRD.ObjetoValor;

namespace Area.EditorRD.ViewModel
{
	public class GridConfiguracoesViewModel
	{
		public string Template
		{
			get { return "grid-rds-config-tpl"; }
		}

		public string ViewModelKnockout
		{
			get { return "GridConfiguracoes"; }
		}

		public string ModuloId
		{
			get { return "GridConfiguracoes"; }
		}

		public string Titulo
		{
			get { return "Grid Configurações"; }
		}

		public GridDalnolia<ConfiguracaoRD> Grid { get; set; }
	}
}
