/*
 * Collects the timing tolerances and reference times for one terminal of a line link into a
 * serializable object. The three-argument constructor stores the link, terminal and company, then
 * fills every tolerance and reference date from them in one step. The parameterless constructor
 * leaves the values for the caller to set. Tolerances are kept as milliseconds, and the terminal's
 * planned and actual times are copied as they are.
 */
using Contexto.Comum.Entidades;
using Contexto.Operacao.Entidades;
using System;
using Empresa = Contexto.Comum.Entidades.Empresa;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class ConfiguracaoEnlace
    {
        private LinhaEnlace linhaEnlace;
        private LinhaTerminal terminal;
        private Empresa empresa;

        public DateTime DataReferencia { get; set; }
        public DateTime DataReferenciaChegada { get; set; }
        public DateTime DataReferenciaSaida { get; set; }

        /// <summary>
        /// Null until the terminal has an actual arrival or departure; copied straight from the
        /// terminal without any fallback.
        /// </summary>
        public DateTime? DataReferenciaChegadaRealizada { get; set; }
        public DateTime? DataReferenciaSaidaRealizada { get; set; }

        /// <summary>
        /// Each value counts only the time-of-day part of its source DateTime, so the date part is
        /// dropped; a tolerance of 00:02:30 on any date becomes 150000.
        /// </summary>
        public double ToleranciaChegadaAdiantada { get; set; }
        public double ToleranciaChegadaAtrasada { get; set; }
        public double ToleranciaSaidaAdiantada { get; set; }
        public double ToleranciaSaidaAtrasada { get; set; }

        /// <summary>
        /// Leaves the tolerances at zero and the dates at DateTime.MinValue until they are set.
        /// </summary>
        public ConfiguracaoEnlace()
        { }

        /// <summary>
        /// All three arguments are used at once, so none may be null.
        /// </summary>
        public ConfiguracaoEnlace(LinhaEnlace linhaEnlace, LinhaTerminal terminal, Empresa empresa)
        { 
            this.linhaEnlace = linhaEnlace;
            this.terminal = terminal;
            this.empresa = empresa; 

            // Must run after the three fields are assigned, because it reads all of them.
            ConfigurarEnlace();            
        }

        private void ConfigurarEnlace()
        {
            // A link-level tolerance takes precedence; otherwise the company default is read with
            // .Value, which throws if it is also null. Example: 00:05:00 gives 300000.
            this.ToleranciaChegadaAdiantada = linhaEnlace.ToleranciaChegadaAdiantada.HasValue ? linhaEnlace.ToleranciaChegadaAdiantada.Value.TimeOfDay.TotalMilliseconds : empresa.BusToleranciaChegAdiantada.Value.TimeOfDay.TotalMilliseconds;
            this.ToleranciaChegadaAtrasada = linhaEnlace.ToleranciaChegadaAtrasada.HasValue ? linhaEnlace.ToleranciaChegadaAtrasada.Value.TimeOfDay.TotalMilliseconds : empresa.BusToleranciaChegAtrasada.Value.TimeOfDay.TotalMilliseconds;
            this.ToleranciaSaidaAdiantada = linhaEnlace.ToleranciaSaidaAdiantada.HasValue ? linhaEnlace.ToleranciaSaidaAdiantada.Value.TimeOfDay.TotalMilliseconds : empresa.BusToleranciaSaidaAdiantada.Value.TimeOfDay.TotalMilliseconds;
            this.ToleranciaSaidaAtrasada = linhaEnlace.ToleranciaSaidaAtrasada.HasValue ? linhaEnlace.ToleranciaSaidaAtrasada.Value.TimeOfDay.TotalMilliseconds : empresa.BusToleranciaSaidaAtrasada.Value.TimeOfDay.TotalMilliseconds;
            this.DataReferenciaChegada = terminal.ChegadaPrevista;
            // Reference time is the actual arrival if known, otherwise the planned arrival.
            this.DataReferencia = terminal.ChegadaRealizada ?? terminal.ChegadaPrevista;
            this.DataReferenciaSaida = terminal.SaidaPrevista;
            this.DataReferenciaChegadaRealizada = terminal.ChegadaRealizada;
            this.DataReferenciaSaidaRealizada = terminal.SaidaRealizada;
        }
    }
}
