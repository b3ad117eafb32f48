/*
 * Serializable data holder for a numeric code, a telemetry type code, a description and an
 * identifier.
 */
using System;

namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class AgrupamentoControle
    {
        public int Codigo { get; set; }
        public int CodigoTipoTelemetria { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
    }
}
