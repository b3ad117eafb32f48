/*
 * Describes one tool entry for the page. It holds a constant template id, client view model name
 * and tool id, plus a name and title from resources, an icon, and a settable Data list of
 * selectable items.
 */
using System.Collections.Generic;

using Dominio.Comum.ObjetoValor;
using Dominio.Comum.Parametros;

namespace Area.CadastroFormas.ViewModel
{
    public class FerramentaHistorico
    {
        public string Template
        {
            get
            {
                return "formas-historico-tpl";
            }
            // Whatever is assigned is thrown away, so Template always reads formas-historico-tpl;
            // ViewModelKnockout and FerramentaId behave the same.
            set
            {
                var variavel = value;
            }
        }

        public string ViewModelKnockout
        {
            get
            {
                return "HistoricoFerramentaViewModel";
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
                return "FerramentaHistorico";
            }
            set
            {
                var variavel = value;
            }
        }

        /// <summary>
        /// Nome and Titulo come from the FerramentaHistorico resource entries and are looked up on
        /// each read, following the current UI culture unless the resource class has its Culture
        /// set.
        /// </summary>
        public string Nome
        {
            get
            {
                return Properties.Resources.FerramentaHistoricoNome;
            }
        }

        public string Titulo
        {
            get
            {
                return Properties.Resources.FerramentaHistoricoTitulo;
            }
        }

        public List<ItemSelecionavel> Data { get; set; }

        public string Icone
        {
            get
            {
                return Resource.ImageResource.GetImg(Area.CadastroFormas.Resources.CadastroFormasImagens.Edform_Historico);
            }
        }
    }
}
