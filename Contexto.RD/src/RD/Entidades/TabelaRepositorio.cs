using System;

namespace Contexto.RD.Entidades
{
    /// <summary>
    /// Stored vehicle record for a session. The odometer is split across two integer columns
    /// exactly as in RastreamentoPeriodico.
    /// </summary>
    [Serializable]
    public class TabelaRepositorio
    {
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }

        public string Sessao { get; set; }
        public Nullable<DateTime> DataHora { get; set; }
        public Nullable<int> Latitude { get; set; }
        public Nullable<int> Longitude { get; set; }
        public Nullable<int> CodigoMacroArvore { get; set; }

        public Nullable<int> Horimetro { get; set; }
        public Nullable<int> Hodometro1 { get; set; }
        public Nullable<int> Hodometro2 { get; set; }
    }
}
