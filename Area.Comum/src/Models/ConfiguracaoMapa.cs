/*
 * Carries one map setup: a flag for using Google to geocode, plus a HERE map id and code, all set
 * by the constructor and still settable later.
 */
namespace Area.Comum.Models
{
    public class ConfiguracaoMapa
    {
        public ConfiguracaoMapa(bool usarGoogleParaGeocode, string hereMapId, string hereMapCode)
        {
            UsarGoogleParaGeocode = usarGoogleParaGeocode;
            HereMapId = hereMapId;
            HereMapCode = hereMapCode;
        }

        public bool UsarGoogleParaGeocode { get; set; }

        public string HereMapId { get; set; }

        public string HereMapCode { get; set; }
    }
}
