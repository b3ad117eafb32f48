/*
 * Holds the vehicle models and the grid rows for the vehicles grid, plus the list of visible
 * columns.
 */
using System.Collections.Generic;
using Area.Veiculos.Helpers;
using Area.Veiculos.Models;
using Dominio.Veiculos.ObjetoValor;

namespace Area.Veiculos.ViewModel
{
    public class VeiculosViewModel
    {
        public IEnumerable<VeiculosModel> Veiculos { get; set; }
        public IEnumerable<VeiculoItemGrid> VeiculosGrid { get; set; }
        /// <summary>
        /// A public field, filled for each new instance from
        /// GerarListaEnumeradores.ListaColunasVisiveis(true).
        /// </summary>
        public List<ItemSelecionavel> ColunasVisiveis = GerarListaEnumeradores.ListaColunasVisiveis(true);
    }
}
