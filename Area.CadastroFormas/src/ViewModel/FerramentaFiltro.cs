/*
 * Describes one tool entry for the page. It pairs a fixed template id, client view model name and
 * tool id with resource-based name and title, an icon, and a settable Data list of selectable
 * items.
 */
using System.Collections.Generic;

using Dominio.Comum.ObjetoValor;
using Dominio.Comum.Parametros;

namespace Area.CadastroFormas.ViewModel
{
    public class FerramentaFiltro
    {
        public string Template
        {
            get
            {
                return "formas-filtro-tpl";
            }
            // The setter stores nothing, so Template always returns formas-filtro-tpl; the same
            // holds for ViewModelKnockout and FerramentaId.
            set
            {
                var variavel = value;
            }
        }

        public string ViewModelKnockout
        {
            get
            {
                return "FiltroFerramentaViewModel";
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
                return "FerramentaFiltro";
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
                return Properties.Resources.FerramentaFiltroNome;
            }
        }

        public string Titulo
        {
            get
            {
                return Properties.Resources.FerramentaFiltroTitulo;
            }
        }

        public List<ItemSelecionavel> Data { get; set; }

        /// <summary>
        /// Icone asks ImageResource for the Edform_Filtrar key on every read; this class caches no
        /// value.
        /// </summary>
        public string Icone
        {
            get
            {
                return Resource.ImageResource.GetImg(Area.CadastroFormas.Resources.CadastroFormasImagens.Edform_Filtrar);
            }
        }
    }
}
