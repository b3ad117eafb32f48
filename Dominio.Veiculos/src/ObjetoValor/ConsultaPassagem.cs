/*
 * Carries a passage query's user code, date range, area, center point with radius, and a list of
 * passage histories, all as plain settable properties.
 */
using System;
using System.Collections.Generic;

namespace Dominio.Veiculos.ObjetoValor
{
    public class ConsultaPassagem
    {
        public AreaViewModel Area { get; set; }
        public int CodigoUsuario { get; set; }
        public DateTime DataFim { get; set; }
        public DateTime DataInicio { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Raio { get; set; }
        /// <summary>
        /// Not initialized here, so it stays null until a caller assigns it.
        /// </summary>
        public List<HistoricoPassagem> HistoricosPassagem { get; set; }
    }
}
