using System;

namespace Contexto.EditorLinhas.Entidades
{
    [Serializable]
    public class UsuarioUrl
    {
        public int Codigo { get; set; }
        public int? CodigoUsuario { get; set; }
        public int? CodigoEmpresa { get; set; }
        /// <summary>
        /// Both owner codes are nullable, so the row may name a user, a company or neither.
        /// </summary>
        public string GUID { get; set; }
        public virtual Usuario Usuario { get; set; }
    }
}
