/*
 * Pairs a controller name and an action name under a numeric code, and lists the user-component
 * rows that refer to that pair.
 */
namespace Contexto.CadastroFormas.Entidades
{
    using System;
    using System.Collections.Generic;

    [Serializable()]
    public class ComponenteAcesso
    {
        public int Codigo { get; set; }
        public string Controller { get; set; }
        public string Action { get; set; }

        public System.Collections.Generic.ICollection<UsuarioComponente> UsuariosComponentes { get; set; }
    }
}
