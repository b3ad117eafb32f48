using System.Collections.Generic;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Access type assigned to users per component.
    /// </summary>
    public class TipoAcessoComponente
    {
        public int Codigo { get; set; }
        public string Tipo { get; set; }

        public ICollection<UsuarioComponente> UsuariosComponentes { get; set; }
    }
}
