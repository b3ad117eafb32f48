/*
 * Serializable link row between a user and a line, keeping a binding code and the line's
 * identifier string.
 */
using System;

namespace Contexto.Comum.Entidades
{
    [Serializable]
    public class UsuarioLinhas
    {
        public int Codigo { get; set; }
        public int CodigoLinha { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoVinculacao { get; set; }
        public string IdentificadorLinha { get; set; }
    }
}
