/*
 * Carries one user's filter row: vehicle, operation, line and device selections each held as a
 * single string, plus a date, a day count and several integer settings.
 */
using System;

namespace Contexto.SetoresShape.Entidades
{
    public class FiltroUsuarioVeiculo
    {
        /// <summary>
        /// Starts Veiculos, Operacoes and Dispositivos as empty strings, not null, and stamps
        /// DataHora with local time; Linhas, OperacoesCores and ZoomClicar stay null until set.
        /// </summary>
        public FiltroUsuarioVeiculo()
        {
            Operacoes = string.Empty;
            Veiculos = string.Empty;
            Dispositivos = string.Empty;
            DataHora = DateTime.Now;
        }

        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        public string Veiculos { get; set; }
        public string Operacoes { get; set; }
        public string Linhas { get; set; }
        public string Dispositivos { get; set; }
        public DateTime? DataHora { get; set; }
        public int? QtdDiasAnteriores { get; set; }
        public string OperacoesCores { get; set; }
        public int ZoomMarkers { get; set; }
        public int QtdMarkers { get; set; }
        public string ZoomClicar { get; set; }
        public int QtdDeslize { get; set; }
    }
}
