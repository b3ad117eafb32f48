using System;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Video link recorded for a vehicle alarm by an outside system.
    /// </summary>
    [Serializable]
    public class VeiculosAlarmesIntegracao
    {
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }
        public DateTime? DataHora { get; set; }
        public string Url { get; set; }
    }
}
