/*
 * Exposes the fixed domain name "Setores" through one static method.
 */
namespace Dominio.Setores.Configuracao
{
    public static class Configuracao
    {
        public static string GetDomainName()
        {
            return "Setores";
        }
    }
}
