/*
 * Serializable user account tied to an empresa and an optional TipoUsuario. It has string yes/no
 * options and several navigation members for saved filters, URL tokens, line links, control groups
 * and user links. Some are virtual ICollection members, others are plain lists or a dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Comum.Entidades
{
    [Serializable()]
    public class Usuario
    {
        /// <summary>
        /// Sets only Nome and Senha to empty strings. Other strings and every navigation member
        /// start null.
        /// </summary>
        public Usuario()
        {
            this.Nome = "";
            this.Senha = "";
        }

        public int Codigo { get; set; }
        public String Nome { get; set; }
        public String Senha { get; set; }
        public String Apagado { get; set; }
        public int NivelAcesso { get; set; }
        public int CodigoEmpresa { get; set; }
        public int? CodigoTipoUsuario { get; set; }
        public string UsuarioDataSul { get; set; }
        public string SenhaDataSul { get; set; }
        public string VisualizaMsgSetores { get; set; }
        public string VisualizaMsgCHAT { get; set; }
        public string VisualizaAlarmesVeiculos { get; set; }
        public string Email { get; set; }

        public virtual Empresa Empresa { get; set; }
        public string IsRestrict { get; set; }
        public virtual ICollection<FiltroUsuario> Filtros { get; set; }
        public virtual ICollection<FiltroUsuarioVeiculo> FiltrosVeiculos { get; set; }
        public virtual ICollection<UsuarioUrl> UsuariosUrl { get; set; }

        /// <summary>
        /// Maps an int key to a list of vehicles. It is null until assigned, so callers must create
        /// the dictionary and each list.
        /// </summary>
        public virtual Dictionary<int, List<Veiculo>> VeiculosOperacoes { get; set; }
        
        /// <summary>
        /// Declared as List rather than ICollection, unlike Filtros and UsuariosUrl.
        /// </summary>
        public virtual List<UsuarioLinhas> LinhasUsuario { get; set; }

        public virtual List<UsuarioGrupoControle> UsuarioGruposControles { get; set; }

        public virtual TipoUsuario TipoUsuario { get; set; }

        public virtual ICollection<VinculoUsuarios> VinculoUsuarios { get; set; }
    }
}
