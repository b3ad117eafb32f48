/*
 * Describes the client tool for creating and editing an application. It has a fixed template,
 * Knockout view model and tool id, texts taken from resources, and a list of selectable items in
 * Data. The three identifier setters discard what is written to them, so reads keep returning the
 * constants.
 */
using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Dominio.Autenticador.ObjetoValor;
using System.Collections.Generic;

namespace Area.Autenticador.ViewModel
{
	public class FerramentaAplicativoEdicaoViewModel
	{
		public string Template { get { return "aplicativo-cadastro-edicao-tpl"; } set { string s = value; } }

		public string ViewModelKnockout { get { return "FerramentaAplicativoCadastroEdicao"; } set { string s = value; } }

		public string FerramentaId { get { return IdentificadoresFerramentas.FerramentaCadastroEdicaoAplicativo.GetDescricao(); } set { string s = value; } }

		/// <summary>
		/// These texts come from the resource file, so they follow the current UI culture.
		/// </summary>
		public string Nome { get { return Resources.Autenticador.FerramentaAplicativoNome; } }

		public string TituloNovo { get { return Resources.Autenticador.FerramentaAplicativoTituloNovo; } }
        
		public string TituloEdicao { get { return Resources.Autenticador.FerramentaAplicativoTituloEdicao; } }

        /// <summary>
        /// The class declares no constructor, so Data starts null until the caller sets it.
        /// </summary>
        public List<ItemSelecionavel> Data { get; set; }

		/// <summary>
		/// IconCss and IdDiv are fixed literals for the page markup.
		/// </summary>
		public string IconCss { get { return "glyphicon glyphicon-plus"; } }

		public string IdDiv { get { return "cadastro_aplicativo"; } }
	}
}
