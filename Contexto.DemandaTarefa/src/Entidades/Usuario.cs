/*
 * Holds one user with company, optional type, access level and several string flags.
 */
namespace Contexto.DemandaTarefa.Entidades
{
    public class Usuario
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string Senha { get; set; }
        public string Apagado { get; set; }
        /// <summary>
        /// TipoUsuario also has a NivelAcesso; nothing here keeps the two equal.
        /// </summary>
        public int NivelAcesso { get; set; }
        public int CodigoEmpresa { get; set; }
        /// <summary>
        /// Nullable, so a user may have no type and Tipo may then be null.
        /// </summary>
        public int? CodigoTipoUsuario { get; set; }
        public string UsuarioDataSul { get; set; }
        public string SenhaDataSul { get; set; }
        public string VisualizaMsgSetores { get; set; }
        public string VisualizaMsgCHAT { get; set; }
        public string VisualizaAlarmesVeiculos { get; set; }
        public string Email { get; set; }
        public virtual TipoUsuario Tipo { get; set; }
    }
}
