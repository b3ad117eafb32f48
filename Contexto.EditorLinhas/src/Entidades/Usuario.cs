using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorLinhas.Entidades
{
    [Serializable]
    public class Usuario
    {
        /// <summary>
        /// Nome and Senha start non-null, so string calls on a new instance don't throw. Every
        /// other string starts null.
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
        public string UsuarioDataSul { get; set; }
        public string SenhaDataSul { get; set; }
        public string VisualizaMsgSetores { get; set; }
        public string VisualizaMsgCHAT { get; set; }
        public string VisualizaAlarmesVeiculos { get; set; }
        public string Email { get; set; }

        public virtual Empresa Empresa { get; set; }
        public virtual TipoUsuario TipoUsuario { get; set; }

        public string IsRestrict { get; set; }

        public virtual ICollection<FiltroUsuario> Filtros { get; set; }
        public virtual ICollection<FiltroUsuarioVeiculo> FiltrosVeiculos { get; set; }

        public virtual ICollection<UsuarioUrl> UsuariosUrl { get; set; }
        public virtual Dictionary<int, List<Veiculo>> VeiculosOperacoes { get; set; }
        public virtual List<UsuarioLinhas> LinhasUsuario { get; set; }
        /// <summary>
        /// VinculoUsuarios lacks [Serializable], so binary serialization of a Usuario only works
        /// while this is null or empty.
        /// </summary>
        public virtual ICollection<VinculoUsuarios> VinculoUsuarios { get; set; }

        public virtual ICollection<LogConvocacao> ListaLog { get; set; }
    }
}
