/*
 * Describes a client-side module for the logged-in user's application list. Template,
 * ViewModelKnockout, ModuloId and Titulo are fixed, and they link the object to the page script.
 * Data and the two permission flags carry the values for each request. Both constructors create
 * Data, so it is not null after construction, though its public setter can still replace it.
 */
using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;

namespace Area.Autenticador.ViewModel
{
	public class AplicativoUsuarioViewModel
	{
		/// <summary>
		/// The parameterless constructor fills only Data. The flags stay false, and the user and
		/// company stay null.
		/// </summary>
		public AplicativoUsuarioViewModel()
		{
			Data = new AplicativosAutenticadorViewModel();
		}

		/// <summary>
		/// Holds the logged-in user's supervisor and manager flags together with the user and
		/// company shown on the user's application list.
		/// </summary>
		public AplicativoUsuarioViewModel(bool permitirSupervisor, bool permitirGestor, string usuarioLogado, string empresaUsuarioLogado)
		{
			Data = new AplicativosAutenticadorViewModel();
			PermitirSupervisor = permitirSupervisor;
			PermitirGestor = permitirGestor;
			UsuarioLogado = usuarioLogado;
			EmpresaUsuarioLogado = empresaUsuarioLogado;

		}

		public string Template { get { return "listar-aplicativos-usuario-tpl"; } }

		public string ViewModelKnockout { get { return "ListaAplicativosUsuarioViewModel"; } }

		/// <summary>
		/// Unlike the other identifiers, ModuloId is not a literal. It is read from the
		/// IdentificadoresModulos member through GetDescricao.
		/// </summary>
		public string ModuloId { get { return IdentificadoresModulos.ListaAplicativosUsuarioViewModel.GetDescricao(); } }

		public string Titulo { get { return "Aplicativos"; } }

		public bool PermitirSupervisor { get; set; }

		public bool PermitirGestor { get; set; }

		public string UsuarioLogado { get; set; }

		public string EmpresaUsuarioLogado { get; set; }

		public AplicativosAutenticadorViewModel Data { get; set; }
	}
}
