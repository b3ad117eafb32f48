/*
 * Holds the vehicle filter options and the filter view model. The constructor creates an empty
 * FiltrosDisponiveisVE, while FiltrosViewModel starts as null.
 */
using System.Web.Mvc;
using Area.VeiculosGenerico.ViewModel;
using Dominio.VeiculosGenerico.ObjetoValor;

namespace Area.VeiculosGenerico.Models
{
    public class FiltrosVeiculosModel
    {
        public FiltrosVeiculosModel()
        {
            FiltrosDisponiveis = new FiltrosDisponiveisVE {};
        }

        public FiltrosDisponiveisVE FiltrosDisponiveis { get; set; }

        public FiltrosVeiculosViewModel FiltrosViewModel { get; set; }
    }
}
