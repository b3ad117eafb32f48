using System;
using System.Collections.Generic;
using Area.VeiculosGenerico.Models;
using Dominio.VeiculosGenerico.ObjetoValor;

namespace Area.VeiculosGenerico.ViewModel
{
    /// <summary>
    /// Filtro da lista de alarmes de um veículo nos detalhes: status, data, tipos de alarme e a
    /// conexão SignalR do usuário.
    /// </summary>
    public class FiltroAlarmesViewModel
    {
        public int CodigoVeiculo { get; set; }

        public int CodigoOperacao { get; set; }

        public DateTime? Data { get; set; }

        public bool? OrdenacaoData { get; set; }

        public int? QtdeDiasAnteriores { get; set; }

        public string StatusAlarmeFiltro { get; set; }

        public string ConnectionID { get; set; }

        public List<string> TiposAlarmesSelecionados { get; set; }

        public IEnumerable<ItemSelecionavel> TiposAlarmes { get; set; }

        public List<FiltroAlarmeModel> AlarmesFiltro { get; set; }
    }
}
