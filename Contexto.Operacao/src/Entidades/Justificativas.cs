using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class Justificativas
    {
        public int Codigo { get; set; }
        public int CodigoVinculacao { get; set; }
        /// <summary>
        /// A string, like VeiculoAlarme.RegraOrigem, which maps to REGRA_ORIGEM.
        /// </summary>
        public string RegraOrigem { get; set; }
        public int CodigoJustificativa { get; set; }
        public string DescricaoJustificativa { get; set; }
    }
}
