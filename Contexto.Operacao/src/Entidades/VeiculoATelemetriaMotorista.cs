/*
 * Holds a driver's telemetry alarm on the operations side: its status, time, vehicle, description,
 * type identifier and operation, with its parameter and dynamic-information collections. It has no
 * computed text over those collections.
 */
using System;
using System.Collections.Generic;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class VeiculoATelemetriaMotorista
    {
        public int CodigoAlarme { get; set; }
        public string Status { get; set; }
        public DateTime DataHoraAlarme { get; set; }
        public int CodigoVeiculo { get; set; }
        public string DescricaoAlarme { get; set; }
        public string IdentificadorTipo { get; set; }
        public string Motorista { get; set; }
        public int CodigoOperacoes { get; set; }

        public virtual ICollection<VeiculoAlarmeParametro> Parametros { get; set; }
        public virtual ICollection<VeiculoAlarmeInfDin> InformacoesDinamicas { get; set; }
    }
}
