/*
 * Fills a format string with a root path and an optional area segment, both driven by application
 * settings.
 */
using System.Configuration;

namespace InfraEstrutura.Resources
{
    public class AreaResourceImagens
    {
        AreaName area;
        public AreaResourceImagens(AreaName area)
        {
            this.area = area;
        }

        /// <summary>
        /// name is a format string with {0} for the root and {1} for the area; e.g. "{0}{1}/a.png"
        /// with root "/app" and no Plugins setting gives "/app/a.png".
        /// </summary>
        public string GetString(string name)
        {
            string caminhoRaiz = GetCaminhoRaiz();
            string caminhoArea = GetUrlArea(area);
          
            return string.Format(name, caminhoRaiz, caminhoArea);
        }
        private string GetCaminhoRaiz()
        {
            string caminhoRaiz = ConfigurationManager.AppSettings["CaminhoApresentacaoRaiz"];
            if (!string.IsNullOrEmpty(caminhoRaiz))
            {
                return caminhoRaiz;
            }
            return "";
        }

        private string GetUrlArea(AreaName area)
        {
            string caminhoPlugins = ConfigurationManager.AppSettings["Plugins"];
            // Only the presence of the Plugins setting matters; its value is never read.
            if (!string.IsNullOrEmpty(caminhoPlugins))
            {
                return "/" + area.Descricao();
            }
            return "";
        }
    }
}
