/*
 * Returns a fixed name string for this vehicle domain module.
 */
namespace Dominio.VeiculosGenerico.Configuracao
{
    public static class Configuracao    
    {
        public static string GetDomainName()
        {
            return "VeiculosGenerico";
        }
    }
}
