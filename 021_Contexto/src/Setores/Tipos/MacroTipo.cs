using System.ComponentModel;

namespace Contexto.Setores.Tipos
{
    /// <summary>
    /// Tipo da macro.
    /// </summary>
    public enum MacroTipo
    {
        /// <summary>
        /// Funcão
        /// </summary>
        [Description("F")]
        Funcao = 0,

        /// <summary>
        /// Valor válido
        /// </summary>
        [Description("V")]
        ValorValido = 1,

        /// <summary>
        /// Campo
        /// </summary>
        [Description("C")]
        Campo = 2
    }
}
