using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class UsuarioLinhas
    {
        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        /// <summary>
        /// Carries both the line code and its identifier, so update the two together.
        /// </summary>
        public int CodigoLinha { get; set; }
        public string IdentificadorLinha { get; set; }
        public int CodigoVinculacao { get; set; }
    }
}
