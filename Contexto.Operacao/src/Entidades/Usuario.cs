using System;
using System.Collections.Generic;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class Usuario
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string Senha { get; set; }
        /// <summary>
        /// Apagado, the Visualiza fields and IsRestrict are strings rather than bools, so tests
        /// must compare text.
        /// </summary>
        public string Apagado { get; set; }
        public int NivelAcesso { get; set; }
        public int CodigoEmpresa { get; set; }
        /// <summary>
        /// CodigoTipoUsuario is nullable, so a user may have no TipoUsuario.
        /// </summary>
        public int? CodigoTipoUsuario { get; set; }
        public string UsuarioDataSul { get; set; }
        public string SenhaDataSul { get; set; }
        public string VisualizaMsgSetores { get; set; }
        public string VisualizaMsgCHAT { get; set; }
        public string VisualizaAlarmesVeiculos { get; set; }
        public string Email { get; set; }
        public string IsRestrict { get; set; }

        public virtual Empresa Empresa { get; set; }
        public virtual TipoUsuario TipoUsuario { get; set; }
        public virtual ICollection<FiltroUsuario> Filtros { get; set; }
    }
}
