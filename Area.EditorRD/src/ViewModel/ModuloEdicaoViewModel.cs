/*
 * Gives the RD editing module a constant template id, a Knockout view model name, an identical
 * module id and a title.
 */
namespace Area.EditorRD.ViewModel
{
	public class ModuloEdicaoViewModel
	{
		public string Template
		{
			get { return "rds-edicao-principal-tpl"; }
		}

		public string ViewModelKnockout
		{
			get { return "ModuloEdicaoRD"; }
		}

		public string ModuloId
		{
			get { return "ModuloEdicaoRD"; }
		}

		public string Titulo
		{
			get { return "Disponíveis"; }
		}


	}
}
