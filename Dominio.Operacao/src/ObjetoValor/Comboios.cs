/*
 * Serializable containers: Comboios holds a total time and a list of Comboio entries. Each Comboio
 * holds two HistoricoDE lists plus a numeric time and its text form.
 */
using InfraEstrutura;
using System;
using System.Collections.Generic;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class Comboios
    {
        public Comboios()
        {
            // The constructors create empty lists, so callers can add items without null checks.
            this.Historico = new List<Comboio>();
        }

        public double TempoTotal { get; set; }

        public List<Comboio> Historico { get; set; }
    }

    [Serializable]
    public class Comboio
    {
        public Comboio()
        {
            this.HistoricoPrincipal = new List<HistoricoDE>();
            this.HistoricoComboio = new List<HistoricoDE>();
        }

        public List<HistoricoDE> HistoricoPrincipal { get; set; }
        public List<HistoricoDE> HistoricoComboio { get; set; }
        public double Tempo { get; set; }
        public string StrTempo { get; set; }
    }
}
