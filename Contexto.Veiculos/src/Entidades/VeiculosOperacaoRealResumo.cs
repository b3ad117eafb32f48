using System;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Points each vehicle at the operations it has run; the highest code is the latest.
    /// </summary>
    [Serializable]
    public class VeiculosOperacaoRealResumo
    {
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoOperacaoRealizada { get; set; }
    }
}
