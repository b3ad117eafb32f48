using Contexto.Comum.Entidades;
using System.Collections.Generic;

namespace InfraEstrutura.Seguranca
{
    /// <summary>
    /// Dados do usuário autenticado que o UsuarioMembership envolve e expõe.
    /// </summary>
    public class UsuarioAutenticado
    {
        /// <summary>
        /// Plain data holder: nothing here fills or checks these values, so every reference and
        /// collection stays null until assigned.
        /// </summary>
        public string NomeDoUsuario { get; set; }
        public string NomeCompletoDoUsuario { get; set; }
        public FiltroUsuario Filtro { get; set; }
        public Empresa Empresa { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoTipoUsuario { get; set; }
        public string ConnectionID { get; set; }
        public string Guid { get; set; }
        public FiltroUsuarioVeiculo FiltroVeiculo { get; set; }
        public bool IsRestrict { get; set; }
        /// <summary>
        /// Vehicle lists grouped by an integer key; each key holds its own list.
        /// </summary>
        public Dictionary<int, List<Veiculo>> VeiculosOperacoes { get; set; }
        public List<UsuarioGrupoControle> UsuarioGruposControles { get; set; }
        public List<UsuarioLinhas> LinhasUsuario { get; set; }
        public TipoUsuario TipoUsuario { get; set; }
        public IEnumerable<AplicativoDalnolia> Aplicativos { get; set; }
    }
}
