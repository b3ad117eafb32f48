/*
 * Describes the password-change tool with a fixed template, Knockout view model and tool id, and
 * holds its selectable items in Data.
 */
using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Dominio.Autenticador.ObjetoValor;
using System.Collections.Generic;

namespace Area.Autenticador.ViewModel
{
	public class FerramentaAlterarSenhaViewModel
	{
		/// <summary>
		/// The setters discard what they get, so assigning these properties, as deserializing may,
		/// leaves them fixed.
		/// </summary>
		public string Template { get { return "alterar-senha-tpl"; } set { string s = value; } }

		public string ViewModelKnockout { get { return "FerramentaAlterarSenha"; } set { string s = value; } }

		public string FerramentaId { get { return IdentificadoresFerramentas.FerramentaAlterarSenha.GetDescricao(); } set { string s = value; } }

		public string Nome { get { return "FerramentaAplicativoNome"; } }

		public List<ItemSelecionavel> Data { get; set; }
	}
}
