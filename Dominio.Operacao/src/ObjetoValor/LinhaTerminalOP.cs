/*
 * Serializable operational view of a terminal visit that extends LinhaTerminal with formatted
 * times and derived deviations. Each derived property reads the planned and actual arrival or
 * departure from the base class on every access, and nothing is cached. When there is no actual
 * time, the strings are empty and the numeric results are 0.
 */
using Contexto.Operacao.Entidades;
using InfraEstrutura;
using System;
using System.Collections.Generic;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class LinhaTerminalOP : LinhaTerminal
    {
        public ICollection<PontoOnibusOP> PontosOnibusTR { get; set; }
        public int DistanciaTotalEtinerario { get; set; }


        /// <summary>
        /// True when either the early or the late arrival flag from the base class converts to true
        /// through ToBool.
        /// </summary>
        public bool ChegadaErro
        {
            get { return ChegadaAdiantada.ToBool() || ChegadaAtrasada.ToBool(); }
        }

        public string ChegadaPrevistaString
        {
            // ToLongTimeString uses the current culture's long time pattern, so the text depends
            // on the thread's culture.
            get { return ChegadaPrevista.ToLongTimeString(); }
        }

        public string ChegadaRealizadaString
        {
            get
            {
                var response = string.Empty;
                if (!ChegadaRealizada.IsNull())
                    response = ChegadaRealizada.Value.ToLongTimeString();
                return response;
            }
        }

        /// <summary>
        /// The result is signed and positive when arrival is later than planned. For example,
        /// planned 10:00:00 and actual 10:02:40 give 2.67 minutes, which rounds to 3. Math.Round
        /// rounds halves to even, so 2.5 becomes 2.
        /// </summary>
        public int ChegadaTotalMinutes
        {
            get
            {
                var response = 0;
                if (!ChegadaRealizada.IsNull())
                {
                    var time = ChegadaRealizada.Value - ChegadaPrevista;
                    response = (int)Math.Round(time.TotalMinutes, 0);
                }
                return response;
            }
        }

        /// <summary>
        /// The value is absolute, so early and late arrivals of the same size are equal. For
        /// example, 90 seconds either way gives 90000.
        /// </summary>
        public double DiffChegada
        {
            get
            {
                double response = 0;
                if (!ChegadaRealizada.IsNull())
                {
                    var time = ChegadaRealizada.Value - ChegadaPrevista;
                    response = Math.Abs(time.TotalMilliseconds);
                }
                return response;
            }
        }

        public bool SaidaErro
        {
            get
            {
                return SaidaAdiantada.ToBool() || SaidaAtrasada.ToBool();
            }
        }

        public string SaidaPrevistaString
        {
            get { return SaidaPrevista.ToLongTimeString(); }
        }

        public string SaidaRealizadaString
        {
            get
            {
                var response = string.Empty;
                if (!SaidaRealizada.IsNull())
                    response = SaidaRealizada.Value.ToLongTimeString();
                return response;
            }
        }

        /// <summary>
        /// Rounded whole minutes from the planned departure to the actual departure; 0 when there is
        /// no actual departure.
        /// </summary>
        public int SaidaTotalMinutes
        {
            get
            {
                var response = 0;
                if (!SaidaRealizada.IsNull())
                {
                    var time = SaidaRealizada.Value - SaidaPrevista;
                    response = (int)Math.Round(time.TotalMinutes, 0);
                }
                return response;
            }
        }

        /// <summary>
        /// Departure counterpart of DiffChegada: absolute milliseconds between planned and actual
        /// departure.
        /// </summary>
        public double DiffSaida
        {
            get
            {
                double response = 0;
                if (!SaidaRealizada.IsNull())
                {
                    var time = SaidaRealizada.Value - SaidaPrevista;
                    response = Math.Abs(time.TotalMilliseconds);
                }
                return response;
            }
        }

        /// <summary>
        /// Dwell time needs both actual times. Math.Abs makes the order irrelevant: arrival 10:03
        /// and departure 10:05 give 120000 either way round.
        /// </summary>
        public double TempoPermanencia
        {
            get
            {
                double result = 0;
                if (!this.ChegadaRealizada.IsNull() && !this.SaidaRealizada.IsNull())
                {
                    var diff = this.SaidaRealizada.Value - this.ChegadaRealizada.Value;
                    result = Math.Abs(diff.TotalMilliseconds);
                }
                return result;
            }
        }

        public LinhaEnlaceOP LinhaEnlace { set; get; }

        public List<PontoOnibusTR> PontosOnibus { set; get; }

        public bool Sombra { get; set; }
    }
}
