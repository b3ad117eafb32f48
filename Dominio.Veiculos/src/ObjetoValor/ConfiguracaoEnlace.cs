/*
 * Resolves the timing of one terminal stop on a linked line. The full constructor copies its
 * inputs and at once derives four arrival and departure tolerances, each taken from the link if
 * set or else from the company default. It also derives planned and realized reference times from
 * the terminal. The parameterless constructor derives nothing, leaving zero tolerances and
 * DateTime.MinValue dates. Results are computed once, so later edits to the inputs are not
 * reflected.
 */
using Contexto.Veiculos.Entidades;
using InfraEstrutura;
using System;

namespace Dominio.Veiculos.ObjetoValor
{
    [Serializable]
    public class ConfiguracaoEnlace
    {
        private LinhaEnlace linhaEnlace;
        private LinhaTerminal terminal;
        private Contexto.Veiculos.Entidades.Empresa empresa;

        public ConfiguracaoEnlace() { }

        /// <summary>
        /// linhaEnlace and terminal must be non-null, while empresa is read only when a link
        /// tolerance is missing.
        /// </summary>
        public ConfiguracaoEnlace(LinhaEnlace linhaEnlace, LinhaTerminal terminal,Contexto.Veiculos.Entidades.Empresa empresa)
        {
            this.linhaEnlace = linhaEnlace;
            this.terminal = terminal;
            this.empresa = empresa;

            ConfigurarEnlace();
        }

        public DateTime DataReferencia { get; set; }
        public DateTime DataReferenciaChegada { get; set; }
        public DateTime DataReferenciaSaida { get; set; }
        public DateTime? DataReferenciaChegadaRealizada { get; set; }
        public DateTime? DataReferenciaSaidaRealizada { get; set; }
        public double ToleranciaChegadaAdiantada { get; set; }
        public double ToleranciaChegadaAtrasada { get; set; }
        public double ToleranciaSaidaAdiantada { get; set; }
        public double ToleranciaSaidaAtrasada { get; set; }

        private void ConfigurarEnlace()
        {
            // Each tolerance becomes milliseconds from the DateTime's time of day, e.g. 00:05:00
            // gives 300000. When the link value is null the company value must have one, or .Value
            // throws InvalidOperationException.
            ToleranciaChegadaAdiantada = linhaEnlace.ToleranciaChegadaAdiantada == null ? empresa.BusToleranciaChegAdiantada.Value.TimeOfDay.TotalMilliseconds : linhaEnlace.ToleranciaChegadaAdiantada.Value.TimeOfDay.TotalMilliseconds;
            ToleranciaChegadaAtrasada = linhaEnlace.ToleranciaChegadaAtrasada == null ? empresa.BusToleranciaChegAtrasada.Value.TimeOfDay.TotalMilliseconds : linhaEnlace.ToleranciaChegadaAtrasada.Value.TimeOfDay.TotalMilliseconds;
            ToleranciaSaidaAdiantada = linhaEnlace.ToleranciaSaidaAdiantada == null ? empresa.BusToleranciaSaidaAdiantada.Value.TimeOfDay.TotalMilliseconds : linhaEnlace.ToleranciaSaidaAdiantada.Value.TimeOfDay.TotalMilliseconds;
            ToleranciaSaidaAtrasada = linhaEnlace.ToleranciaSaidaAtrasada == null ? empresa.BusToleranciaSaidaAtrasada.Value.TimeOfDay.TotalMilliseconds : linhaEnlace.ToleranciaSaidaAtrasada.Value.TimeOfDay.TotalMilliseconds;

            DataReferenciaChegada = terminal.ChegadaPrevista;
            DataReferencia = terminal.ChegadaRealizada ?? terminal.ChegadaPrevista;
            DataReferenciaSaida = terminal.SaidaPrevista;
            DataReferenciaChegadaRealizada = terminal.ChegadaRealizada;
            DataReferenciaSaidaRealizada = terminal.SaidaRealizada;
        }
    }
}
