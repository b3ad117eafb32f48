/*
 * Describes one tool entry for the page. It gives a fixed template id, client view model name and
 * tool id, a name and title taken from resources, an icon, and a settable Data list of selectable
 * items.
 */
using System.Collections.Generic;

using Dominio.Comum.ObjetoValor;
using Dominio.Comum.Parametros;

namespace Area.CadastroFormas.ViewModel
{
    public class FerramentaImportacao
    {
        public string Template
        {
            get
            {
                return "formas-importar-tpl";
            }
            // Assignments have no effect because the setter keeps nothing, so Template stays
            // formas-importar-tpl; ViewModelKnockout and FerramentaId act the same way.
            set
            {
                var variavel = value;
            }
        }

        public string ViewModelKnockout
        {
            get
            {
                return "ImportacaoFerramentaViewModel";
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
                return "FerramentaImportacao";
            }
            set
            {
                var variavel = value;
            }
        }

        public string Nome
        {
            get
            {
                return Properties.Resources.FerramentaImportacaoNome;
            }
        }

        public string Titulo
        {
            get
            {
                return Properties.Resources.FerramentaImportacaoTitulo;
            }
        }

        public List<ItemSelecionavel> Data { get; set; }

        /// <summary>
        /// Icone calls ImageResource.GetImg with the Edform_Importar key on every read; the result
        /// is not stored here.
        /// </summary>
        public string Icone
        {
            get
            {
                return Resource.ImageResource.GetImg(Area.CadastroFormas.Resources.CadastroFormasImagens.Edform_Importar);
            }
        }
    }
}
