/*
 * Links a user code to a line, holding both the line's numeric code and IdentificadorLinha, under
 * a CodigoVinculacao.
 */
using System;

namespace Contexto.CadastroFormas.Entidades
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
