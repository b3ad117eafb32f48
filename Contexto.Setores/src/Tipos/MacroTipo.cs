using System.ComponentModel;

namespace Contexto.Setores.Tipos
{
    /// <summary>
    /// Unlike the other code enums this one starts at 0, so a default value means Funcao.
    /// </summary>
    public enum MacroTipo
    {
        /// <summary>
        /// Função
        /// </summary>
        [Description("F")]
        Funcao = 0,

        /// <summary>
        /// Valor Válido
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
