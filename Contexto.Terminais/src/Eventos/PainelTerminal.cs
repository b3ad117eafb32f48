/*
 * Read model for one line row on a terminal panel, with the next terminal, vehicle and arrival
 * forecasts, plus a SaidaPrevista for the planned departure. Display strings are computed on each
 * read. HoraPrevistaProximoTerminal formats the next-terminal arrival, Horario and Veiculo take
 * the first entry of PrevisoesChegada, and Icone builds an image URL from TipoVeiculo and
 * CodigoPainel. Clone gives a shallow copy, so the copy shares the forecast lists and the
 * SaidaPrevista object with the original.
 */
using System;
using System.Linq;
using Contexto.Terminais.Entidades;
using System.Collections.Generic;
using InfraEstrutura.Util.Traduzir;
using Area.Terminais.Resource;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Terminais.Eventos
{
    /// <summary>
    /// Propriedades necessárias para exibir informações 
    /// do terminal nos paineis
    /// </summary>
    public class PainelTerminal : ICloneable
    {
        /// <summary>
        /// NotMapped, so it is set in code; Icone puts it into its URL.
        /// </summary>
        [NotMapped]
        public int CodigoPainel { get; set; }
        public string TipoTemplate { get; set; }
        
        public int CodigoFcv { get; set; }
        public string IdentificadorTerminal { get; set; }        

        public string IdentificadorProximoTerminal { get; set; }
        public string DescricaoProximoTerminal { get; set; }
        /// <summary>
        /// Backing list for ProximosTerminais, which starts empty so reads do not see null unless a
        /// caller assigns null.
        /// </summary>
        private List<HistoricoLinhaTerminalFcvs> _proximosTerminais = new List<HistoricoLinhaTerminalFcvs>();        
        
        public DateTime ChegadaPrevistaProximoTerminal { get; set; }
        /// <summary>
        /// NotMapped long kept apart from ChegadaPrevistaProximoTerminal; nothing here sets one
        /// from the other.
        /// </summary>
        [NotMapped]
        public long ChegadaPrevista { get; set; }
        public string HoraPrevistaProximoTerminal
        {
            get
            {
                // DateTime.MinValue counts as no forecast and yields an empty string. Otherwise
                // ShowDate picks the format: 14:05 on 3 March gives 03/Mar 14:05 or 14:05, and the
                // month text follows the current culture.
                if (this.ChegadaPrevistaProximoTerminal == DateTime.MinValue) return String.Empty;

                if (ShowDate)
                    return this.ChegadaPrevistaProximoTerminal.ToString("dd/MMM HH:mm");
                else
                    return this.ChegadaPrevistaProximoTerminal.ToString("HH:mm");
            }
        }
        public int CodigoLinha { get; set; }
        public string IdentificadorLinha { get; set; }
        public string DescricaoLinha { get; set; }

        public bool ShowDate { get; set; }

        public string Origem { get; set; }
        public string Destino { get; set; }
        public string Plataforma { get; set; }
        public int? DistanciaTerminal { get; set; }

        public int CodigoVeiculo { get; set; }
        public string IdentificadorVeiculo { get; set; }
        public string TipoVeiculo { get; set; }

        public string Icone
        {
            get
            {
                // TipoVeiculo and CodigoPainel are joined raw into the query. With TipoVeiculo
                // "12" and CodigoPainel 7, the path ends in codigoTipoVeiculo=12&codigoPainel=7,
                // and the {0}{1} pattern is passed to ImageResource.GetImg.
                return ImageResource.GetImg("{0}{1}/SourceTerminais/ImagemTipoVeiculo?codigoTipoVeiculo=" + TipoVeiculo + "&codigoPainel=" + CodigoPainel.ToString());
            }
        }
        public bool CadeiranteVeiculo { get; set; }

        public DateTime DataHoraFinalizacaoFcv { get; set; }
        public DateTime DataHoraEvento { get; set; }
        public DateTime DataUltimaAtualizacao { get; set; }

        public bool FcvIniciada { get; set; }
        public bool Ativo { get; set; }
        public int CodigoEnlace { get; set; }


        public string Horario
        {
            get
            {
                // Reads only the first entry of PrevisoesChegada. An empty list or a null
                // InicioFcv on that entry gives an empty string, while a null list throws from
                // Any.
                if (PrevisoesChegada.Any() && (PrevisoesChegada.First().InicioFcv) != null)
                    return PrevisoesChegada.First().InicioFcv.Value.ToString("HH:mm");
                else
                    return "";
            }
        }
        public string Veiculo
        {
            get
            {
                // Same first-entry rule as Horario: an empty list gives an empty string, while the
                // first entry's identifier is returned as is, even if null.
                if (PrevisoesChegada.Any())
                    return PrevisoesChegada.First().IdentificadorVeiculo;
                else
                    return "";
            }
        }

        /// <summary>
        /// Starts as a new SaidaPrevista, so callers can set its fields without creating one.
        /// </summary>
        private SaidaPrevista _saidaPrevista = new SaidaPrevista();
        public SaidaPrevista SaidaPrevista {get{return _saidaPrevista;} set{_saidaPrevista = value;}}
        
        /// <summary>
        /// Horario and Veiculo read only the first entry of this list, so the entry placed first
        /// drives both.
        /// </summary>
        private List<HistoricoLinhaTerminalFcvs> _previsaoChegadaTerminalLinha = new List<HistoricoLinhaTerminalFcvs>();

        public List<HistoricoLinhaTerminalFcvs> PrevisoesChegada { get { return _previsaoChegadaTerminalLinha; } set { _previsaoChegadaTerminalLinha = value; } }
        public List<HistoricoLinhaTerminalFcvs> ProximosTerminais {get { return _proximosTerminais; } set { _proximosTerminais = value; }}

        public object Clone()
        {
            // Shallow copy: value fields are copied, but both lists and SaidaPrevista stay shared,
            // so adding to a clone's PrevisoesChegada also changes the original's.
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// Planned departure of one run, kept as a DateTime with two computed views.
    /// </summary>
    public class SaidaPrevista
    {
        public int CodigoFcv { get; set; }
        public DateTime SaidaPlanejada { get; set; }

        public string Hora
        {
            get
            {
                // Hours and minutes on a 24-hour clock, for example 18:30, with the date dropped.
                return SaidaPlanejada.ToString("HH:mm");
            }
        }

        public long TikesSaidaPlanejada
        {
            get
            {
                // Raw tick count of SaidaPlanejada, a long that orders the same way as the
                // DateTime itself.
                return SaidaPlanejada.Ticks;
            }
        }
    }
}
