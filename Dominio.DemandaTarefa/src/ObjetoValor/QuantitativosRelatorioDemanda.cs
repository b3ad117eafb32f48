/*
 * Groups a demand report's measurement lines with their total, as a number and as formatted text.
 */
using System.Collections.Generic;
using Contexto.DemandaTarefa.Entidades;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class QuantitativosRelatorioDemanda
    {
        public List<MedidasRelatorioDemanda> Medidas { get; set; }
        public string ValorFormatado { get; set; }
        public double? ValorTotal { get; set; }
    }
}
