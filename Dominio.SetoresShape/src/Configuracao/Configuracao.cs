/*
 * Supplies the fixed domain name "SetoresShape" for this module.
 */
namespace Dominio.SetoresShape.Configuracao
{
    public static class Configuracao
    {
        #region Métodos
        public static string GetDomainName()
        {
            return "SetoresShape";
        }

        #endregion
    }
}
