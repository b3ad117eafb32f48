using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Membership of a user in a control group.
    /// </summary>
    public class UsuarioGrupoControle
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoUsuario { get; set; }
        public Int32 CodigoGrupoControle { get; set; }
    }
}
