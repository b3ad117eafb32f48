using System.ComponentModel;

namespace Dominio.Setores.Enumeradores
{
    /// <summary>
    /// The Description holds the single-letter colour code for each icon.
    /// </summary>
    public enum TipoIconeViaObstruida : int
    {
        /// <summary>
        /// Retorna o icone amarelo.
        /// </summary>
        [Description("Y")]
        Amarelo = 0,

        /// <summary>
        /// Retorna o icone vermelho.
        /// </summary>
        [Description("R")]
        Vermelho = 1,

        /// <summary>
        /// Retorna o icone verde.
        /// </summary>
        [Description("G")]
        Verde = 2
    }
}
