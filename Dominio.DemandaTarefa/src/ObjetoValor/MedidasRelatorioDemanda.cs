/*
 * Describes one measurement line of a demand report, holding the measure both as a number and as
 * text.
 */
using System;
using Contexto.DemandaTarefa.Entidades;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class MedidasRelatorioDemanda
    {
        public int Apontamento { get; set; }
        public int Codigo { get; set; }
        public string Coordenadas { get; set; }
        public DateTime? DataHora { get; set; }
        public string Endereco { get; set; }
        public string Medicao { get; set; }
        public double? Medida { get; set; }
        public int? Tipo { get; set; }
    }
}
