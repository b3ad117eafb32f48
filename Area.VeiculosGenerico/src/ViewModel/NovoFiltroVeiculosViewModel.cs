/*
 * Describes the new vehicle filter tool: fixed template, Knockout view-model and tool id strings,
 * a name, title and button text read from the VeiculosGenerico resources, an icon from the image
 * resources, and a settable Data list of selectable items.
 */
using System.Collections.Generic;
using Dominio.VeiculosGenerico.ObjetoValor;
using Area.VeiculosGenerico.Resource;
using Resources;

namespace Area.VeiculosGenerico.ViewModel
{
    public class NovoFiltroVeiculosViewModel
    {
        /// <summary>
        /// Setters discard the value so model binding can write these properties without changing
        /// the fixed names.
        /// </summary>
        public string Template { get { return "tool-novofiltro-tpl"; } set { } }

        public string ViewModelKnockout { get { return "FerramentaNovoFiltroVeiculosViewModel"; } set { } }

        public string FerramentaId { get { return "NovoFiltroVeiculos"; } set { } }

        /// <summary>
        /// Nome, Titulo and NomeBotao have no setter and read the resource again on each get.
        /// </summary>
        public string Nome { get { return Resources.VeiculosGenerico.FerramentaNovoFiltroNome; } }

        /// <summary>
        /// Data is the only property that keeps a value, and it stays null until assigned.
        /// </summary>
        public List<ItemSelecionavel> Data { get; set; }

        public string Titulo { get { return Resources.VeiculosGenerico.FerramentaNovoFiltroTitulo; } }

        public string NomeBotao { get { return Resources.VeiculosGenerico.FerramentaNovoFiltroNomeBotao; } }

        public string Icone { get { return VeiculosGenericoImagens.icon_filtro.GetImg(); } }
    }
}
