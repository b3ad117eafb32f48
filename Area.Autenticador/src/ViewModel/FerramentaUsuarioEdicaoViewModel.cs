/*
 * Describes the user create and edit tool, with a list of applications in Data. The identifier
 * setters discard written values, and Nome and Titulo give no text.
 */
using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Contexto.Comum.Entidades;
using System.Collections.Generic;

namespace Area.Autenticador.ViewModel
{
    public class FerramentaUsuarioEdicaoViewModel
    {
        /// <summary>
        /// Data stays null with this constructor.
        /// </summary>
        public FerramentaUsuarioEdicaoViewModel(){}

        /// <summary>
        /// The list is stored without a null check or copy, so a null argument also leaves Data
        /// null.
        /// </summary>
        public FerramentaUsuarioEdicaoViewModel( IEnumerable<AplicativoDalnolia> listaAplicativos){ Data = listaAplicativos; }
        public string Template { get { return "usuario-cadastro-edicao-tpl"; } set { string s = value; } }

        public string ViewModelKnockout { get { return "FerramentaUsuarioCadastroEdicao"; } set { string s = value; } }

        public string FerramentaId { get { return IdentificadoresFerramentas.FerramentaCadastroEdicaoUsuario.GetDescricao(); } set { string s = value; } }

        /// <summary>
        /// The name and title are always empty strings.
        /// </summary>
        public string Nome { get { return ""; } }

        public string Titulo { get { return ""; } }

        public IEnumerable<AplicativoDalnolia> Data { get; set; }

    }
}
