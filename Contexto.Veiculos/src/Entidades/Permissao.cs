using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Grants a profile to a user type.
    /// </summary>
    public class Permissao
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoTipoUsuario { get; set; }
        public Int32 CodigoPerfil { get; set; }

        public virtual Perfil Perfil { get; set; }
    }
}
