using System;

namespace Contexto.RD.Entidades
{
    /// <summary>
    /// Field value of a stored record. Only one of the typed value columns is expected to matter
    /// per row.
    /// </summary>
    [Serializable]
    public class TabelaRepositorioCampo
    {
        public int Codigo { get; set; }
        public int CodigoTabelaRepositorio { get; set; }
        public Nullable<int> CodigoMacroArvore { get; set; }
        public string ValorString { get; set; }
        public Nullable<int> ValorInteiro { get; set; }
        public Nullable<float> ValorFloat { get; set; }
        public Nullable<int> CodigoMacroValorValido { get; set; }
    }
}
