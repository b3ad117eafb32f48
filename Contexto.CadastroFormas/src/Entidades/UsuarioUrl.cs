/*
 * A GUID string tied to a user and a company; both codes are nullable, so either may be absent.
 */
using System;

namespace Contexto.CadastroFormas.Entidades
{
    [Serializable]
    public class UsuarioUrl
    {
        public int Codigo { get; set; }
        public int? CodigoUsuario { get; set; }
        public int? CodigoEmpresa { get; set; }
        public string GUID { get; set; }
        public virtual Usuario Usuario { get; set; }
    }
}
