/*
 * One static ConfiguracaoEstatica shared application-wide; it stays null until something assigns
 * it.
 */
using System.Web;

namespace Area.Comum.Models
{
    public static class ConfiguracoesAdmin
    {
        public static ConfiguracaoEstatica Configuracoes { get; set; }
    }
}
