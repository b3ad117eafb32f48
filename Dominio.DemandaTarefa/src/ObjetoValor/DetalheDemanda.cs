/*
 * Extends the demand entity with its type, subtype and fiscal names, its photos and observation
 * entries, and derives display values from inherited fields. ClassPrioridade turns the Prioridade
 * text into a style class name. The four Display properties split the optional opening and closing
 * times into a dd/MM/yyyy date and an HH:mm time, with underscore masks when a time is missing.
 */
using System;
using System.Collections.Generic;
using Contexto.DemandaTarefa.Entidades;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class DetalheDemanda : Demanda
    {
        public IEnumerable<ApontamentoDemandaFoto> ApontamentoDemandaFoto { get; set; }
        public string Tipo { get; set; }
        public string SubTipo { get; set; }
        public string Fiscal { get; set; }
        /// <summary>
        /// The comparison is exact and case-sensitive: "BAIXA" gives low, "MEDIA" medium, and any
        /// other text, including lowercase "baixa", falls to high. Prioridade must not be null,
        /// since Equals is called on it.
        /// </summary>
        public string ClassPrioridade
        {
            get
            {
                if (Prioridade.Equals("BAIXA"))
                    return "low-priority";
                else if (Prioridade.Equals("MEDIA"))
                    return "medium-priority";
                else
                    return "high-priority";
            }
        }
        public string DataAberturaDisplay
        {
            get
            {
                return DataAbertura != null ?
                    DataAbertura.Value.Date.ToString("dd/MM/yyyy") :
                    "__/__/____";
            }
        }
        public string HoraAberturaDisplay
        {
            get
            {
                return DataAbertura != null ?
                    DataAbertura.Value.ToString("HH:mm") :
                    "__:__";
            }
        }
        public string DataFechamentoDisplay
        {
            get
            {
                return DataFechamento != null ?
                    DataFechamento.Value.Date.ToString("dd/MM/yyyy") :
                    "__/__/____";
            }
        }
        public string HoraFechamentoDisplay
        {
            get
            {
                return DataFechamento != null ?
                    DataFechamento.Value.ToString("HH:mm") :
                    "__:__";
            }
        }
        public IEnumerable<ApontamentoQuantitativoDemanda> ApontamentosObs { get; set; }
    }
}
