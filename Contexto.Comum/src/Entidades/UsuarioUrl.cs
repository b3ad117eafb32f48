/*
 * Serializable token row holding a GUID string for an optional user and empresa.
 */
using System;

namespace Contexto.Comum.Entidades
{
    [Serializable]
    public class UsuarioUrl
    {
        public int Codigo { get; set; }
        public int? CodigoUsuario { get; set; }
        public int? CodigoEmpresa { get; set; }
        public string GUID { get; set; }

        /// <summary>
        /// Virtual and nullable in effect, since CodigoUsuario itself may be null.
        /// </summary>
        public virtual Usuario Usuario { get; set; }
    }
}
