/*
 * Access levels for the authenticator; zero stands for no permission.
 */
namespace Area.Comum.Enumeradores.Autenticador
{
    public enum TipoAcesso
    {
        SEM_PERMISSAO = 0,      
        SINOTICO_VEICULOS = 1,
        SINOTICO_OPERACAO = 2,
        EDITOR_LINHAS = 3
    }
}
