using System;

namespace Contexto.EditorLinhas.Entidades
{
    [Serializable]
    public class UsuarioLinhas
    {
        public int Codigo { get; set; }

        public int CodigoLinha { get; set; }

        public int CodigoUsuario { get; set; }

        public int CodigoVinculacao { get; set; }

        /// <summary>
        /// Copy of the line identifier; this class never refreshes it from Linha.
        /// </summary>
        public string IdentificadorLinha { get; set; }
    }
}
