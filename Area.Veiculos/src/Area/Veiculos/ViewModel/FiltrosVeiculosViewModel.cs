using System;
using System.Collections.Generic;
using System.Linq;
using Area.Comum.Enumeradores;
using Contexto.Comum.Entidades;
using Dominio.Veiculos.ObjetoValor;
using Resources;

namespace Area.Veiculos.ViewModel
{
    /// <summary>
    /// Screen filter state for the vehicle grid. It is built either empty or from a user's saved
    /// filter.
    /// </summary>
    public class FiltrosVeiculosViewModel
    {
        /// <summary>
        /// Defaults to the current moment, so the alarm date is today until a date is selected.
        /// </summary>
        private DateTime _dataAlarmes =  DateTime.Now;
        private string _dataSelecionada = string.Empty;

        public FiltrosVeiculosViewModel()
        {
        }

        /// <summary>
        /// The saved filter holds each selection as a comma-separated string, so "3,7" becomes
        /// ["3","7"]. A null or blank string becomes an empty list, so none of these lists is null
        /// after this constructor.
        /// </summary>
        public FiltrosVeiculosViewModel(FiltroUsuarioVeiculo filtroSelecionadoUsuario)
        {
            OperacoesSelecionadas = !string.IsNullOrWhiteSpace(filtroSelecionadoUsuario.Operacoes) ? filtroSelecionadoUsuario.Operacoes.Split(',').ToList() : new List<string>();
            LinhasSelecionadas = !string.IsNullOrWhiteSpace(filtroSelecionadoUsuario.Linhas) ? filtroSelecionadoUsuario.Linhas.Split(',').ToList() : new List<string>();
            DispositivosSelecionados = !string.IsNullOrWhiteSpace(filtroSelecionadoUsuario.Dispositivos) ? filtroSelecionadoUsuario.Dispositivos.Split(',').ToList() : new List<string>();
            VeiculosSelecionados = !string.IsNullOrWhiteSpace(filtroSelecionadoUsuario.Veiculos) ? filtroSelecionadoUsuario.Veiculos.Split(',').ToList() : new List<string>();
            TiposAlarmesSelecionados = !string.IsNullOrWhiteSpace(filtroSelecionadoUsuario.TiposAlarmesTelemetria) ? filtroSelecionadoUsuario.TiposAlarmesTelemetria.Split(',').ToList() : new List<string>();
            // A blank saved status falls back to "2".
            StatusAlarmeSelecionado = !string.IsNullOrWhiteSpace(filtroSelecionadoUsuario.StatusAlarme) ? filtroSelecionadoUsuario.StatusAlarme : "2";
            // The yyyy-MM-dd format is required because the DataSelecionada setter splits on '-'
            // and reads year, month and day in that order.
            if (filtroSelecionadoUsuario.DataHora.HasValue) DataSelecionada = string.Format("{0:yyyy-MM-dd}", filtroSelecionadoUsuario.DataHora.Value);                
                
            // When no number of previous days was saved, it is 0.
            if (filtroSelecionadoUsuario.QtdDiasAnteriores.HasValue) QtdDiasSelecionado = filtroSelecionadoUsuario.QtdDiasAnteriores.Value;
            else QtdDiasSelecionado = 0;
        }

        /// <summary>
        /// Variável que armazena a data (hoje) dos alarmes a listar
        /// </summary>
        public DateTime DataAlarmes
        {
            get {return _dataAlarmes;}
            set{_dataAlarmes = value;}
        }

        /// <summary>
        /// The getter always reads _dataAlarmes, never the stored string. The setter expects
        /// "yyyy-MM-dd" and resets the time of DataAlarmes to midnight.
        /// </summary>
        public string DataSelecionada
        {
            get
            {             
                return _dataAlarmes.ToString("yyyy-MM-dd");             
            }
            set
            {
                _dataSelecionada = value;
                var s = value.Split('-');
                _dataAlarmes = new DateTime(Convert.ToInt32(s[0]), Convert.ToInt32(s[1]), Convert.ToInt32(s[2]));
            }
        }

        public string ConnectionId { get; set; }

        /// <summary>
        /// Quantidades de dias anteriores que estão selecionadas
        /// </summary>
        public int QtdDiasSelecionado { get; set; }

        /// <summary>
        /// Quantidade de dias maximo para pesquisa
        /// </summary>
        public int QtdDiasMax { get; set; }

        /// <summary>
        /// Lista de códigos das linhas selecionadas 
        /// </summary>
        public List<string> LinhasSelecionadas { get; set; }
        /// <summary>
        /// Lista de códigos das operações selecionadas 
        /// </summary>
        public List<string> OperacoesSelecionadas { get; set; }

        /// <summary>
        /// Lista de códigos de dispositivos selecionados 
        /// </summary>
        public List<string> DispositivosSelecionados { get; set; }

        /// <summary>
        /// Lista de codigo dos veiculos selecionados
        /// </summary>
        public List<string> VeiculosSelecionados { get; set; }

        /// <summary>
        /// Status de alarme selecionado
        /// </summary>
        public string StatusAlarmeSelecionado { get; set; }

        /// <summary>
        /// Lista de codigo dos alarmes selecionados
        /// </summary>
        public List<string> TiposAlarmesSelecionados { get; set; }

        /// <summary>
        /// Armazena as cores das operações
        /// </summary>
        public IEnumerable<ItemSelecionavel> OperacoesCores { get; set; }

        /// <summary>
        /// Armazena os alarmes por operação
        /// </summary>
        public IEnumerable<ItemSelecionavel> OperacoesAlarmes { get; set; }

        /// <summary>
        /// True when the vehicle, device, alarm type or operation list has items, or when the
        /// status is not blank. The line selection is not counted. Filters built from a saved
        /// filter always have a non-blank status, so for them this is always true.
        /// </summary>
        public bool ExisteFiltroSelecionado
        {
            get { return ((VeiculosSelecionados != null && VeiculosSelecionados.Count > 0) || (DispositivosSelecionados != null && DispositivosSelecionados.Count > 0) || (TiposAlarmesSelecionados != null && TiposAlarmesSelecionados.Count > 0) || (OperacoesSelecionadas != null && OperacoesSelecionadas.Count > 0)) || (!string.IsNullOrWhiteSpace(StatusAlarmeSelecionado)); }
        }
    }
}
