using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class MotoristaDisponivelOperacao
    {
        /// <summary>
        /// Has no Codigo field, so Identificador is the only value that tells two rows apart.
        /// </summary>
        public string Identificador { get; set; }
        public string Nome { get; set; }
    }
}
