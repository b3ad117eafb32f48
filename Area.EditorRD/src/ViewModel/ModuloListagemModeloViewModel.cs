/*
 * Describes the RD model listing module: constant template, view model and module names plus a
 * title, together with a grid of ModeloRDItemGrid rows.
 */
using Aplicacao.Geral.Componente.Grid;
using Dominio.EditorRD.ObjetoValor;
using System.Collections.Generic;

namespace Area.EditorRD.ViewModel
{
    public class ModuloListagemModeloViewModel
    {
        public string Template
        {
            get { return "tpl-listagem-modelo-rd"; }
        }

        public string ViewModelKnockout
        {
            get { return "ModuloListagemModeloRD"; }
        }

        public string ModuloId
        {
            get { return "ModuloListagemModeloRD"; }
        }

        public string Titulo
        {
            get { return "Disponíveis"; }
        }

        public GridDalnolia<ModeloRDItemGrid> Grid { get; set; }

        /// <summary>
        /// QuantidadeTotal and ListaTakes are plain settable values; nothing in this class checks
        /// them against the grid's contents.
        /// </summary>
        public int QuantidadeTotal { get; set; }

        public List<int> ListaTakes { get; set; }


    }
}
