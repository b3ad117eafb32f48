/*
 * Maps each header to its HTTP text through the Description attribute, so the header is read from
 * there rather than from the member name; for example, XVersaoApp gives X-Versao-App.
 */
namespace Dominio.DemandaTarefa.Enumeradores.Rest
{
    using System.ComponentModel;

    public enum NomesHeadersRequest
    {
        [Description("Authorization")]
        Authorization = 1,

        [Description("X-Versao-App")]
        XVersaoApp = 2,

        [Description("Last-Modified")]
        LastModified = 3,

        [Description("If-Modified-Since")]
        IfModifiedSince = 4,

        [Description("Location")]
        Location = 5,

        // Nomes com que os controladores do FiscolApp (v2) chamam os mesmos cabeçalhos.
        [Description("Authorization")]
        Token = Authorization,

        /// <summary>
        /// Each alias shares its target's value, so converting the value to text may give either
        /// name. Each alias repeats the same Description, so either field yields the same header.
        /// </summary>
        [Description("If-Modified-Since")]
        UltimaSincronizacao = IfModifiedSince,

        [Description("Last-Modified")]
        DatetimeServer = LastModified,

        [Description("Location")]
        Localization = Location
    }
}
