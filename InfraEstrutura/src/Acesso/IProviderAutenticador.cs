/*
 * Declares an authenticator contract that holds a settable list of IProviderServico instances,
 * lets more be added, and links an UsuarioAutenticador to a UsuarioMembership.
 */
using Contexto.Comum.Entidades;
using System.Collections.Generic;

namespace InfraEstrutura.Acesso
{

    public interface IProviderAutenticador
    {
        List<IProviderServico> ServicosAutenticador { get; set; }
        void AgregarServicoAoEfetuarLogin(IProviderServico servico);
        void ConfigurarVinculoGisEyes(UsuarioAutenticador usuarioAutenticador, UsuarioMembership memUser);
    }


}
