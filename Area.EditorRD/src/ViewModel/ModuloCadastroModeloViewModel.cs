/*
 * Supplies constant identifiers for the RD model registration module: a template id, a Knockout
 * view model name, a matching module id and a title.
 */
namespace Area.EditorRD.ViewModel
{
	public class ModuloCadastroModeloViewModel 
	{
		public string Template
		{
            get { return "tpl-cadastro-modelo-rd"; }
		}

		public string ViewModelKnockout
		{
            get { return "ModuloCadastroModeloRD"; }
		}

		public string ModuloId
		{
            get { return "ModuloCadastroModeloRD"; }
		}

		public string Titulo
		{
			get { return "Disponíveis"; }
		}


    }
}
