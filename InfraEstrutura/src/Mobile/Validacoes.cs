using System.Text.RegularExpressions;

namespace InfraEstrutura.Mobile
{
    public static class Validacoes
    {
        private static readonly Regex _agenteMobile = new Regex(
            @"Mobi|Android|iPhone|iPad|iPod|BlackBerry|BB10|Windows Phone|IEMobile|Opera Mini|webOS|Kindle|Silk",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Indica se o user agent é de um navegador de celular ou tablet; nulo ou vazio não é.
        /// </summary>
        public static bool BrowserMobile(string userAgent)
        {
            return !string.IsNullOrEmpty(userAgent) && _agenteMobile.IsMatch(userAgent);
        }
    }
}
