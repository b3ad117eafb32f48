using System;


namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Justification attached to a linked record; RegraOrigem names the rule that produced it.
    /// </summary>
    [Serializable]
    public class Justificativas
    {
        public int Codigo { get; set; }
        public int CodigoVinculacao { get; set; }
        public string RegraOrigem { get; set; }
        public int CodigoJustificativa { get; set; }
        public string DescricaoJustificativa { get; set; }
    }
}
