/*
 * Links a user code to a group code, with nothing beyond the three integer properties.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    public class UsuarioGrupoSetor
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoUsuario { get; set; }
        public Int32 CodigoGrupo { get; set; }
    }
}
