/*
 * Describes the read-write profile of a logged-in user: access level, company and company options,
 * filters, vehicles grouped by an integer key, permissions, lines, user type, applications and
 * neighbourhood access levels. UsuarioMembership implements it.
 */
using Contexto.Comum.Entidades;
using Contexto.DemandaTarefa.ObjetoValor.ControleAcesso;
using System.Collections.Generic;

namespace InfraEstrutura.Acesso
{
    public interface IUsuarioMembership
    {
        int NivelAcesso { get; set; }
        UsuarioAutenticador UsuarioAutenticador { get; set; }

        string NomeDoUsuario { get; set; }
        FiltroUsuario Filtro { get; set; }
        Empresa Empresa { get; set; }
        int CodigoUsuario { get; set; }
        string ConnectionID { get; set; }
        FiltroUsuarioVeiculo FiltroVeiculo { get; set; }
        bool IsRestrict { get; set; }
        /// <summary>
        /// UsuarioMembership exposes these keys as ListaOperacoes and the distinct Veiculo codes
        /// from all values as ListaVeiculos.
        /// </summary>
        Dictionary<int, List<Veiculo>> VeiculosOperacoes { get; set; }
        List<Perfil> PermissoesUsuario { get; set; }
        List<UsuarioLinhas> LinhasUsuario { get; set; }
        TipoUsuario TipoUsuario { get; set; }
        IEnumerable<AplicativoDalnolia> Aplicativos { get; set; }
        List<Empresa> OpcoesEmpresas { get; set; }
        List<NivelAcessoBairro> NivelAcessoBairros { get; set; }
    }
}
