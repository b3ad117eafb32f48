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
        // Nomes com que a duplicação de rotas e o grid de rotas leem o estado do geocode.
        [Description("OK")]
        COM_ROTA = OK,
        [Description("Processando...")]
        PROCESSANDO_NOVO = PROCESSANDO,
        [Description("Processando...")]
        Processando = PROCESSANDO,
        [Description("Pendente")]
        Erro = PENDENTE,
        [Description("---")]
        SEM_ROTA = 3
    }
}
