/*
 * Describes one tool entry for the page: a constant template id, client view model name and tool
 * id, a name and title from resources, an icon, and a settable Data list of selectable items.
 */
using System.Collections.Generic;

using Dominio.Comum.ObjetoValor;
using Dominio.Comum.Parametros;

namespace Area.CadastroFormas.ViewModel
{
    public class FerramentaConfiguracoes
    {
        public string Template
        {
            get
            {
                return "formas-config-tpl";
            }
            // The value passed to this setter is dropped, so Template keeps returning
            // formas-config-tpl; ViewModelKnockout and FerramentaId work the same way.
            set
            {
                var variavel = value;
            }
        }

        public string ViewModelKnockout
        {
            get
            {
                return "ConfiguracoesFerramentaViewModel";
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
                return "FerramentaConfiguracoes";
            }
            set
            {
                var variavel = value;
            }
        }

        /// <summary>
        /// Nome and Titulo read the FerramentaLocalizarNome and FerramentaLocalizarTitulo entries,
        /// resolved on each access in the current UI culture unless the resource class has its
        /// Culture set.
        /// </summary>
        public string Nome
        {
            get
            {
                return Properties.Resources.FerramentaLocalizarNome;
            }
        }

        public string Titulo
        {
            get
            {
                return Properties.Resources.FerramentaLocalizarTitulo;
            }
        }

        public List<ItemSelecionavel> Data { get; set; }

        public string Icone
        {
            get
            {
                return Resource.ImageResource.GetImg(Area.CadastroFormas.Resources.CadastroFormasImagens.Icon_03);
            }
        }
    }
}
