/*
 * Saved per-user vehicle filter and map display settings. The string criteria have no format
 * defined here, and OperacoesAlarmes maps an int key to a list of ints.
 */
using System;
using System.Collections.Generic;

namespace Contexto.Comum.Entidades
{
    public class FiltroUsuarioVeiculo
    {
        /// <summary>
        /// Sets only TiposAlarmesTelemetria, Operacoes, Veiculos and Dispositivos to empty strings.
        /// Linhas, StatusAlarme, OperacoesCores, ZoomClicar and OperacoesAlarmes stay null, and the
        /// int settings start at 0.
        /// </summary>
        public FiltroUsuarioVeiculo()
        {
            TiposAlarmesTelemetria = string.Empty;
            this.Operacoes = string.Empty;
            this.Veiculos = string.Empty;
            this.Dispositivos = string.Empty;
            this.DataHora = DateTime.Now;
        }

        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        public string Veiculos { get; set; }
        public string Operacoes { get; set; }
        public string Linhas { get; set; }
        public string TiposAlarmesTelemetria { get; set; }
        public string Dispositivos { get; set; }
        public DateTime? DataHora { get; set; }
        /// <summary>
        /// Nullable, so "no day count" can be told apart from zero.
        /// </summary>
        public int? QtdDiasAnteriores { get; set; }
        public string StatusAlarme { get; set; }
        public string OperacoesCores { get; set; }
        public int ZoomMarkers { get; set; }
        public int QtdMarkers { get; set; }
        public string ZoomClicar { get; set; }
        public int QtdDeslize { get; set; }
        /// <summary>
        /// Null until assigned. Callers must create the dictionary and each list before adding
        /// entries.
        /// </summary>
        public Dictionary<int, List<int>> OperacoesAlarmes { get; set; }

        public virtual Usuario Usuario { get; set; }
    }
}
