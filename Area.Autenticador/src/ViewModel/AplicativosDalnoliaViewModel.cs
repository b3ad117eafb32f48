/*
 * Wraps a list of applications with a fixed template id, Knockout view model name, module id and
 * title.
 */
using System.Collections.Generic;

using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;


namespace Area.Autenticador.ViewModel
{
	public class AplicativosDalnoliaViewModel
	{
		public AplicativosDalnoliaViewModel(IEnumerable<AplicativoViewModel> data)
		{
			// A null list leaves Data null.
			if (data != null)
			{
				Data = data;
			}
		}

		public string Template { get { return "listagem-aplicativosDalnolia-tpl"; } }

		public string ViewModelKnockout { get { return "ListaAplicativosDalnoliaViewModel"; } }

		public string ModuloId { get { return IdentificadoresModulos.ListaAplicativosDalnoliaViewModel.GetDescricao(); } }

		public string Titulo { get { return "Aplicativos"; } }

		public IEnumerable<AplicativoViewModel> Data { get; set; }
	}
}
