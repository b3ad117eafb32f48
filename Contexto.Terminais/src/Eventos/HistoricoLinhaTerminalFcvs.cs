/*
 * Holds one forecast row for a line at a terminal, mostly as plain settable values. A few
 * read-only properties derive display text from these values each time they are read. Hora,
 * HoraChegada and HoraPrevistaProximoTerminal format their DateTime with or without the day and
 * month, depending on ShowDate. Icone builds an image request from TipoVeiculo and CodigoPainel.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Area.Terminais.Resource;

namespace Contexto.Terminais.Eventos
{
    public class HistoricoLinhaTerminalFcvs
    {
        public Int32 CodigoFcv { get; set; }
        /// <summary>
        /// Returns Previsao as a tick count, which sorts the same way as Previsao.
        /// </summary>
        public Int64 PrevisaoTicks { get { return Previsao.Ticks; } }
        public DateTime Previsao { get; set; }
        /// <summary>
        /// This property does not treat DateTime.MinValue as unset, so a Previsao that was never
        /// set shows as 00:00. A Previsao at 14:05 shows as "14:05" when ShowDate is false. The
        /// month abbreviation follows the current culture.
        /// </summary>
        public string Hora { get { return (ShowDate) ? this.Previsao.ToString("dd/MMM HH:mm") : this.Previsao.ToString("HH:mm"); } }
        public string HoraChegada { get {
            // DateTime.MinValue works as the "no planned arrival" value, so the getter returns an
            // empty string instead of a formatted time.
            if (this.ChegadaPlanejada == DateTime.MinValue)
                return string.Empty;
            return (ShowDate) ? this.ChegadaPlanejada.ToString("dd/MMM HH:mm") : this.ChegadaPlanejada.ToString("HH:mm"); } }

        /// <summary>
        /// Switches all three formatted time properties between the "HH:mm" and "dd/MMM HH:mm"
        /// forms.
        /// </summary>
        public bool ShowDate { get; set; }
        public bool UltimoEnlace { get; set; }
        public bool PenultimoEnlace { get; set; }

        public DateTime SaidaPlanejada { get; set; }        
        public double Distancia { get; set; }
        public string IdentificadorVeiculo { get; set; }
        public bool DentroTerminal { get; set; }
        public bool Cadeirante { get; set; }
        public string TipoVeiculo { get; set; }
        public DateTime DataHora { get; set; }
        public DateTime ChegadaPlanejada { get; set; }
        public string Minutos { get; set; }
        public Int32 TotalMinutos { get; set; }
        /// <summary>
        /// The URL is rebuilt on each read. A null TipoVeiculo adds nothing to the string, because
        /// string concatenation treats null as empty.
        /// </summary>
        public string Icone { get { return ImageResource.GetImg("{0}{1}/SourceTerminais/ImagemTipoVeiculo?codigoTipoVeiculo=" + this.TipoVeiculo + "&codigoPainel=" + this.CodigoPainel.ToString()); } }
        /// <summary>
        /// NotMapped keeps CodigoPainel out of the Entity Framework model, so it must be set in
        /// code and is never loaded from a column.
        /// </summary>
        [NotMapped]
        public Int32 CodigoPainel { get; set; }
        public DateTime? InicioFcv { get; set; }
        public bool TrocaEnlace { get; set; }
        public string TerminalTrocaEnlace { get; set; }
        public string Plataforma { get; set; }
        public bool RealTime { get; set; }
        public Int32 CodigoEnlace { get; set; }
        public bool Atualizar { get; set; }
        public string ProximaLinha { get; set; }
        public string Origem { get; set; }
        public string Destino { get; set; }
        public DateTime ChegadaPrevistaProximoTerminal { get; set; }
        public string HoraPrevistaProximoTerminal { get { 
            // Uses the same MinValue-means-empty rule as HoraChegada.
            if (this.ChegadaPrevistaProximoTerminal == DateTime.MinValue)
                return string.Empty;
            return (ShowDate) ? this.ChegadaPrevistaProximoTerminal.ToString("dd/MMM HH:mm") : this.ChegadaPrevistaProximoTerminal.ToString("HH:mm");
            }
        }
    }
}
