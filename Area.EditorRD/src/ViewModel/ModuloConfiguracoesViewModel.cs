/*
 * Supplies the RD configuration module's constant template id and title, plus one name used as
 * both Knockout view model and module id.
 */
namespace Area.EditorRD.ViewModel
{
	public class ModuloConfiguracoesViewModel 
	{
		public string Template
		{
			get { return "rds-configuracao-tpl"; }
		}

		public string Titulo
		{
			get { return "Configurações"; }
		}

		public string ViewModelKnockout
		{
			get { return "ConfiguracoesRD"; }
		}

		public string ModuloId
		{
			get { return "ConfiguracoesRD"; }
		}

	}
}
