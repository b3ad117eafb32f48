/*
 * Holds the vehicle and alarm filter state exchanged with the client. It can be built empty or
 * from a user's saved filter, whose comma-separated fields are split into lists. The selected date
 * is stored as a DateTime and read back as yyyy-MM-dd text, so DataAlarmes and DataSelecionada are
 * two views of the same value. ExisteFiltroSelecionado reports whether any of the main criteria is
 * set.
 */
using Contexto.Comum.Entidades;
using Dominio.VeiculosGenerico.ObjetoValor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Area.VeiculosGenerico.ViewModel
{
    public class FiltrosVeiculosViewModel
    {
        /// <summary>
        /// Set to the current local time when the object is built, so an instance with no saved
        /// date filters on today.
        /// </summary>
        private DateTime _dataAlarmes = DateTime.Now;

        private string _dataSelecionada = string.Empty;

        public FiltrosVeiculosViewModel()
        {
        }

        /// <summary>
        /// Each comma list is split as is, with no trimming, so "1, 2" yields "1" and " 2". A blank
        /// field gives an empty list rather than null. A blank status becomes "2", and a missing
        /// day count becomes 0.
        /// </summary>
        public FiltrosVeiculosViewModel(FiltroUsuarioVeiculo filtroSelecionadoUsuario)
        {
            OperacoesSelecionadas = !string.IsNullOrWhiteSpace(filtroSelecionadoUsuario.Operacoes) ? filtroSelecionadoUsuario.Operacoes.Split(',').ToList() : new List<string>();
            LinhasSelecionadas = !string.IsNullOrWhiteSpace(filtroSelecionadoUsuario.Linhas) ? filtroSelecionadoUsuario.Linhas.Split(',').ToList() : new List<string>();
            DispositivosSelecionados = !string.IsNullOrWhiteSpace(filtroSelecionadoUsuario.Dispositivos) ? filtroSelecionadoUsuario.Dispositivos.Split(',').ToList() : new List<string>();
            VeiculosSelecionados = !string.IsNullOrWhiteSpace(filtroSelecionadoUsuario.Veiculos) ? filtroSelecionadoUsuario.Veiculos.Split(',').ToList() : new List<string>();
            TiposAlarmesSelecionados = !string.IsNullOrWhiteSpace(filtroSelecionadoUsuario.TiposAlarmesTelemetria) ? filtroSelecionadoUsuario.TiposAlarmesTelemetria.Split(',').ToList() : new List<string>();
            StatusAlarmeSelecionado = !string.IsNullOrWhiteSpace(filtroSelecionadoUsuario.StatusAlarme) ? filtroSelecionadoUsuario.StatusAlarme : "2";
            // The saved date is written as yyyy-MM-dd and then parsed back by the DataSelecionada
            // setter. Without a saved date, the date keeps the value it got at construction.
            if (filtroSelecionadoUsuario.DataHora.HasValue)
                DataSelecionada = String.Format("{0:yyyy-MM-dd}", filtroSelecionadoUsuario.DataHora.Value);
            if (filtroSelecionadoUsuario.QtdDiasAnteriores.HasValue)
                QtdDiasSelecionado = filtroSelecionadoUsuario.QtdDiasAnteriores.Value;
            else
                QtdDiasSelecionado = 0;
            
        }

        public DateTime DataAlarmes { get { return _dataAlarmes; } set { _dataAlarmes = value; } }

        /// <summary>
        /// DataSelecionada recebe uma data no formato yyyy-MM-dd
        /// </summary>
        public string DataSelecionada
        {
            // Reads the DateTime field, so a value set through DataAlarmes shows up here as well.
            // The time of day is dropped from the output.
            get { return _dataAlarmes.ToString("yyyy-MM-dd"); }
            set
            {
                _dataSelecionada = value;
                // The value is split on '-' into year, month and day in that order, and the result
                // has midnight as its time. A null value, fewer than three parts, non-numeric
                // parts or an impossible day all throw, and nothing is caught here.
                var datas = value.Split('-');
                _dataAlarmes = new DateTime(Convert.ToInt32(datas[0]), Convert.ToInt32(datas[1]), Convert.ToInt32(datas[2]));
            }
        }

        /// <summary>
        /// Id de conexão do SignalR para atualizar veiculos sem reconectar
        /// </summary>
        public string ConnectionId { get; set; }

        public int QtdDiasSelecionado { get; set; }

        public int QtdDiasMax { get; set; }

        public List<string> LinhasSelecionadas { get; set; }

        public List<string> OperacoesSelecionadas { get; set; }

        public List<string> DispositivosSelecionados { get; set; }

        public List<string> VeiculosSelecionados { get; set; }

        public String StatusAlarmeSelecionado { get; set; }

        public List<String> TiposAlarmesSelecionados { get; set; }

        public IEnumerable<ItemSelecionavel> OperacoesCores { get; set; }

        public IEnumerable<ItemSelecionavel> OperacoesAlarmes { get; set; }

        public bool ExisteFiltroSelecionado
        {
            get {
                // True when any of the vehicle, device, alarm type or operation lists has items,
                // or when the status is not blank. A null list counts as empty. Because the
                // saved-filter constructor never leaves the status blank, an object built that way
                // always reports true.
                return !((VeiculosSelecionados == null || VeiculosSelecionados.Count <= 0)
                    && (DispositivosSelecionados == null || DispositivosSelecionados.Count <= 0)
                    && (TiposAlarmesSelecionados == null || TiposAlarmesSelecionados.Count <= 0)
                    && (OperacoesSelecionadas == null || OperacoesSelecionadas.Count <= 0))
                    || !String.IsNullOrWhiteSpace(StatusAlarmeSelecionado);
            }
        }
    }
}
