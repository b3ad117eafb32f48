/*
 * Describes one tool entry for the page. It exposes a constant template id, a client view model
 * name and a tool id, along with a name and title from resources, an icon, and a settable Data
 * list of selectable items.
 */
using System.Collections.Generic;

using Dominio.Comum.ObjetoValor;
using Dominio.Comum.Parametros;


namespace Area.CadastroFormas.ViewModel
{
    public class FerramentaAdicionar
    {
        public string Template
        {
            get
            {
                return "formas-adicionar-tpl";
            }
            // Assigned values are accepted and discarded, so Template always reads
            // formas-adicionar-tpl; ViewModelKnockout and FerramentaId behave the same way.
            set
            {
                var variavel = value;
            }
        }

        public string ViewModelKnockout
        {
            get
            {
                return "AdicionarFormaFerramentaViewModel";
            }
            set
            {
                var variavel = value;
            }
        }

        public string FerramentaId
        {
            get
            {
                return "FerramentaAdicionar";
            }
            set
            {
                var variavel = value;
            }
        }

        /// <summary>
        /// Nome and Titulo are read from the generated resource class on every access, in the
        /// current UI culture unless that class has its Culture set.
        /// </summary>
        public string Nome
        {
            get
            {
                return Properties.Resources.FerramentaAdicionarNome;
            }
        }

        public string Titulo
        {
            get
            {
                return Properties.Resources.FerramentaAdicionarTitulo;
            }
        }

        public List<ItemSelecionavel> Data { get; set; }

        public string Icone
        {
            get
            {
                return Resource.ImageResource.GetImg(Area.CadastroFormas.Resources.CadastroFormasImagens.EdformAdicionar);
            }
        }
    }
}
