/*
 * Supplies the fixed domain name, returned as a constant string.
 */
namespace Dominio.CadastroFormas.Configuracao
{
    public class Configuracao
    {
        public static string GetDomainName()
        {
            return "CadastroFormas";
        }
    }
}
