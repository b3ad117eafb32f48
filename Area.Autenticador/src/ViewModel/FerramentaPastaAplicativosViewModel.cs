/*
 * Describes the folders tool through a fixed template, Knockout view model, tool id and name. It
 * carries no Data, and the identifier setters discard any value written to them.
 */
using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;

namespace Area.Autenticador.ViewModel
{
	public class FerramentaPastaAplicativosViewModel
	{
		public string Template { get { return "pasta-aplicativos-tpl"; } set { string s = value; } }

		public string ViewModelKnockout { get { return "FerramentaPastaAplicativos"; } set { string s = value; } }

		public string FerramentaId { get { return IdentificadoresFerramentas.FerramentaAplicativoPasta.GetDescricao(); } set { string s = value; } }

		public string Nome { get { return "Pastas"; } }


	}
}
