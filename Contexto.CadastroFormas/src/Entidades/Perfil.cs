/*
 * A profile node in a tree: CodigoPai and ItemPerfil point to the parent, Perfis holds the
 * children, and Permissoes lists its Permissao rows.
 */
using System.Collections.Generic;

namespace Contexto.CadastroFormas.Entidades
{
    public class Perfil
    {
        public int Codigo { get; set; }
        public int? CodigoPai { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
        public string TipoMenu { get; set; }
        public int? Tag { get; set; }
        public string Web { get; set; }

        public Perfil ItemPerfil { get; set; }

        public virtual ICollection<Perfil> Perfis { get; set; }
        public virtual ICollection<Permissao> Permissoes { get; set; }

    }
}
