/*
 * Declares one hook that loads data for a given UsuarioMembership.
 */
namespace InfraEstrutura.Acesso
{
    public interface IProviderServico
    {
        void CarregarInformacoesAoLogarUsuario(UsuarioMembership usuario);

    }

}
