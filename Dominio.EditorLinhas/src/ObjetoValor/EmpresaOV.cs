/*
 * Carries a company's logistics parameters as nullable values, filled by AutoMapper from Empresa
 * in CarregarParametrosEmpresa: integer compression settings, four driver tolerances stored as
 * DateTime rather than TimeSpan, a terminal value and a distance.
 */
using System;

namespace Dominio.EditorLinhas.ObjetoValor
{
    public class EmpresaOV
    {
        #region Compressão GPS

        public int? BusCompressaoEntlinhaAtiva { get; set; }
        public int? BusCompressaoEntlinhaInativa { get; set; }
        public int? BusCompressaoSaida { get; set; }

        #endregion

        #region Tolerância para motoristas  

        public DateTime? BusToleranciaChegAtrasada { get; set; }
        public DateTime? BusToleranciaSaidaAdiantada { get; set; }
        public DateTime? BusToleranciaSaidaAtrasada { get; set; }
        public DateTime? BusToleranciaChegAdiantada { get; set; }

        #endregion

        public int? BusTerminalSaida { get; set; }

        public int? BusDistanciaAfastamento { get; set; }
    }
}
