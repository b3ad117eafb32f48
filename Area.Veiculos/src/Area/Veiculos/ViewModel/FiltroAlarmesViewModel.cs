using System;
using System.Collections.Generic;
using Area.Veiculos.Models;
using Dominio.Veiculos.ObjetoValor;

namespace Area.Veiculos.ViewModel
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

        public int? timezoneSelecionadoInicial { get; set; }

        public int? QtdeDiasAnteriores { get; set; }

        public string StatusAlarmeFiltro { get; set; }

        public string ConnectionID { get; set; }

        public List<string> TiposAlarmesSelecionados { get; set; }

        public IEnumerable<ItemSelecionavel> TiposAlarmes { get; set; }

        public List<FiltroAlarmeModel> AlarmesFiltro { get; set; }
    }
}
