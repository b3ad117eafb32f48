/*
 * Node in a self-referencing tree of profile/menu items, keyed by Codigo with an optional
 * CodigoPai. Each node also carries the Permissao rows that point at it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto;
using InfraEstrutura.Geral.ServicoDados;

namespace Contexto.Comum.Entidades
{
    public class Perfil
    {
        /// <summary>
        /// Empty constructor. Both collections stay null until they are assigned or loaded.
        /// </summary>
        public Perfil()
        {
        }

        public int Codigo { get; set; }
        public Int32? CodigoPai { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
        public string TipoMenu { get; set; }
        public Int32? Tag { get; set; }
        public string Web { get; set; }        

        /// <summary>
        /// Not virtual, unlike Perfis and Permissoes, so a proxy-generating mapper cannot lazy-load
        /// it.
        /// </summary>
        public Perfil ItemPerfil { get; set; }

        public virtual ICollection<Perfil> Perfis { get; set; }

        public virtual ICollection<Permissao> Permissoes { get; set; }

    }
}
