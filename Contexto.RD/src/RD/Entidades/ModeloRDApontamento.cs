using System;
using System.Collections.Generic;

namespace Contexto.RD.Entidades
{
    /// <summary>
    /// Apontamento de um modelo de RD. Sem pai é uma função; com pai é um campo da função, com o
    /// valor válido escolhido.
    /// </summary>
    [Serializable]
    public class ModeloRDApontamento
    {
        public int Codigo { get; set; }
        public int CodigoModeloRD { get; set; }
        public int? CodigoPai { get; set; }
        public string Posicao { get; set; }
        public string PosicaoValorValido { get; set; }

        public virtual ModeloRD ModeloRD { get; set; }
        public virtual ModeloRDApontamento ApontamentoPai { get; set; }
        public virtual ICollection<ModeloRDApontamento> ApontamentosFilhos { get; set; }
    }
}
