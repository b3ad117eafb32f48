using System.ComponentModel;

namespace Dominio.EditorRotas.Enumeradores
{
    /// <summary>
    /// Unlike StatusRota, OK is 0 here. The Description text is what the grid shows, and "---"
    /// means there is no route.
    /// </summary>
    public enum StatusGeocode
    {
        [Description("OK")]
        OK = 0,
        [Description("Processando...")]
        PROCESSANDO = 1,
        [Description("Pendente")]
        PENDENTE = 2,
        [Description("---")]
        SEM_ROTA = 3
    }
}
