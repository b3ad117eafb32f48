/*
 * Describes the login tool through a fixed template, Knockout view model and tool id. Data and
 * Usuario start null and must be set by the caller. Only FerramentaId has a setter, and that
 * setter drops the value.
 */
using System.Collections.Generic;

using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Dominio.Autenticador.ObjetoValor;
using Contexto.Comum.Entidades;

namespace Area.Autenticador.ViewModel
{
	public class LoginAutenticadorViewModel
	{
		public LoginAutenticadorViewModel() { }

		public List<ItemSelecionavel> Data { get; set; }

		public string Template { get { return "login-autenticador-usuario-tpl"; } }

		public string ViewModelKnockout { get { return "LoginAutenticadorViewModel"; } }

		public string FerramentaId { get { return IdentificadoresFerramentas.LoginAutenticadorViewModel.GetDescricao(); } set { string s = value; } }

		public UsuarioAutenticador Usuario { get; set; }
	}
}
