/*
 * Describes the new-filter tool for vehicles: fixed template, Knockout view model and tool id,
 * localized name, title and button text, the filter icon path, and the selectable filter items in
 * Data.
 */
using System.Collections.Generic;
using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Area.Veiculos.Resource;
using Dominio.Veiculos.ObjetoValor;
using Resources;

namespace Area.Veiculos.ViewModel
{
    public class NovoFiltroVeiculosViewModel
    {
        public string Template
        {
            get { return "tool-novofiltro-tpl"; }
            // The empty setters discard assigned values, so template, view model and tool id
            // always return these literals.
            set { }
        }

        public string ViewModelKnockout
        {
            get { return "FerramentaNovoFiltroVeiculosViewModel"; }
            set { }
        }

        public string FerramentaId
        {
            get { return "NovoFiltroVeiculos"; }
            set { }
        }

        public string Nome
        {
            get { return ResourcesVeiculos.FerramentaNovoFiltroNome; }
        }

        /// <summary>
        /// Set do "monte" dos filtros 
        /// </summary>
        public List<ItemSelecionavel> Data { get; set; }

        public string Titulo
        {
            get { return ResourcesVeiculos.FerramentaNovoFiltroTitulo; }
        }

        public string NomeBotao
        {
            get { return ResourcesVeiculos.FerramentaNovoFiltroNomeBotao; }
        }

        public string Icone
        {
            get { return Resources.VeiculosImagens.IconFiltro.GetImg(); }
        }
    }
}
