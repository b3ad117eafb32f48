using System;

namespace Contexto.EditorLinhas.Entidades
{
    /// <summary>
    /// Bare link of codes with no navigation properties, so related rows must be queried
    /// separately.
    /// </summary>
    [Serializable]
    public class TerminaisLinhas
    {
        public int Codigo { get; set; }
        public int CodigoLinha { get; set; }
        public int CodigoEmpresa { get; set; }
    }
}
