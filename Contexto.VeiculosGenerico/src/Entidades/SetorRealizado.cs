/*
 * Serializable record that ties a nullable setor and vehicle to start, end and execution times,
 * status codes, a position and the text markers Minerado and Processado.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class SetorRealizado
    {
        public Int32 Codigo { get; set; }
        public Int32? CodigoSetor { get; set; }
        public Int32? CodigoVeiculo { get; set; }
        public String Controle { get; set; }
        public DateTime? DataHoraInicio { get; set; }
        public DateTime? DataHoraFim { get; set; }
        public DateTime? DataExecucao { get; set; }
        public Int32? StatusAbertura { get; set; }
        public Int32? CodigoStatus { get; set; }
        public String ControleEsperado { get; set; }
        public Int32? Latitude { get; set; }
        public Int32? Longitude { get; set; }
        public Int32? CodigoSetorCumprimento { get; set; }
        /// <summary>
        /// This is the only non-nullable date here, so an instance that has not been filled holds
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DataHoraInsercao { get; set; }
        public string Minerado { get; set; }
        public string Processado { get; set; }
    }
}
