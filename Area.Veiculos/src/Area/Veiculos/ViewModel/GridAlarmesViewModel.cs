/*
 * Wraps the vehicle alarms data together with the fixed name of the alarm grid template.
 */
using Area.Veiculos.Models;
using Dominio.Veiculos.ObjetoValor;

namespace Area.Veiculos.ViewModel
{
    public class GridAlarmesViewModel
    {
        public GridAlarmesViewModel()
        {
        }

        public string Template
        {
            get { return "grid-alarmes-veiculos-tpl"; }
            // The setter discards assignments, so the name stays fixed.
            set { }
        }

        public VeiculosAlarmesModel Data { get; set; }
    }
}
