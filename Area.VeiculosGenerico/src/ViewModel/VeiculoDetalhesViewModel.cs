/*
 * Groups one vehicle's grid row with its alarms, split into pending, valid and invalid lists, plus
 * the filter objects and the sector shared by the details and statistics modules.
 */
using System.Collections.Generic;
using System.Web;
using Area.VeiculosGenerico.Models;
using Aplicacao.Geral.Componente.Filtro;

namespace Area.VeiculosGenerico.ViewModel
{
    public class VeiculoDetalhesViewModel
    {
        public Dominio.VeiculosGenerico.ObjetoValor.VeiculoItemGrid Veiculos { get; set; }

        public List<AlarmeModel> Pendentes { get; set; }

        public List<AlarmeModel> Validos { get; set; }

        public List<AlarmeModel> Invalidos { get; set; }

        public FiltroAlarmesViewModel Filtro { get; set; }

        public FiltroDalnolia NovoFiltro { get; set; }

        public string Setor { get; set; }

        /// <summary>
        /// The three alarm lists start out empty, not null, so views can iterate them before any
        /// alarm is added.
        /// </summary>
        public VeiculoDetalhesViewModel()
        {
            Pendentes = new List<AlarmeModel>();
            Validos = new List<AlarmeModel>();
            Invalidos = new List<AlarmeModel>();
        }
    }
}
