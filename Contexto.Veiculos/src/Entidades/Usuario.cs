using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Veiculos.Entidades
{
    [Serializable]
    public class Usuario
    {
        /// <summary>
        /// Nome and Senha start as empty strings rather than null.
        /// </summary>
        public Usuario()
        {
            Nome = "";
            Senha = "";
        }

        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string Senha { get; set; }
        public string Apagado { get; set; }
        public int NivelAcesso { get; set; }
        public int CodigoEmpresa { get; set; }
        public Nullable<int> CodigoTipoUsuario { get; set; }
        /// <summary>
        /// Separate credentials for an external system, stored alongside the user's own.
        /// </summary>
        public string UsuarioDataSul { get; set; }
        public string SenhaDataSul { get; set; }
        public string VisualizaMsgSetores { get; set; }
        public string VisualizaMsgCHAT { get; set; }
        public string VisualizaAlarmesVeiculos { get; set; }
        public string Email { get; set; }

        public virtual Empresa Empresa { get; set; }
        public virtual TipoUsuario TipoUsuario { get; set; }
        
        /// <summary>
        /// Not persisted. It is loaded separately by the caller.
        /// </summary>
        [NotMapped]
        public ICollection<UsuarioComponente> UsuariosComponentes { get; set; }

        public string IsRestrict { get; set; }

        public virtual ICollection<FiltroUsuario> Filtros { get; set; }
        public virtual ICollection<FiltroUsuarioVeiculo> FiltrosVeiculos { get; set; }

        public virtual ICollection<UsuarioUrl> UsuariosUrl { get; set; }
        /// <summary>
        /// Keyed by an int with a vehicle list per key. This type is not mapped to a table as a
        /// navigation property.
        /// </summary>
        public virtual Dictionary<int, List<Veiculo>> VeiculosOperacoes { get; set; }
        public virtual List<UsuarioLinhas> LinhasUsuario { get; set; }
        public virtual ICollection<VinculoUsuarios> VinculoUsuarios { get; set; }

        public virtual ICollection<LogConvocacao> ListaLog { get; set; }
    }
}
