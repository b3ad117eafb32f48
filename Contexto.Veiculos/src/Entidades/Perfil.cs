using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Menu profile entry; CodigoPai and ItemPerfil form a tree with Perfis as the children.
    /// </summary>
    public class Perfil
    {
        public Int32 Codigo { get; set; }
        public Int32? CodigoPai { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
        public string TipoMenu { get; set; }
        public Int32? Tag { get; set; }
        public string Web { get; set; }

        public Perfil ItemPerfil { get; set; }
        public virtual ICollection<Perfil> Perfis { get; set; }
        public virtual ICollection<Permissao> Permissoes { get; set; }
    }
}
