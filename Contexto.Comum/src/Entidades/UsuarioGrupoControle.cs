/*
 * Serializable link row between a user code and a control group code.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Contexto.Comum.Entidades
{
    [Serializable]
    public class UsuarioGrupoControle
    {
        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoGrupoControle { get; set; }
    }
}
