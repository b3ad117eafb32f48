namespace Dominio.Autenticador.Configuracao
{
    /// <summary>
    /// Configurações de plataforma
    /// </summary>
    public static class Configuracao
    {
        /// <summary>
        /// Retorna o nome do domínio.
        /// </summary>
        /// <returns></returns>
        public static string GetDomainName()
        {
            // Fixed literal, so every call returns the same name without reading settings.
            return "Autenticador";
        }
    }
}
