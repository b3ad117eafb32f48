using System;

namespace Contexto.Motoristas.Entidades
{
    /// <summary>
    /// Finished alarm still waiting for its driver before it can be linked to a summons.
    /// </summary>
    [Serializable]
    public class ProcessoConvocacao
    {
        public int Codigo { get; set; }

        public int CodigoAlarme { get; set; }
    }
}
