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
        Campo = 2,

        /// <summary>
        /// Outros nomes: a função do setor manual, o valor válido e o campo de atividade.
        /// </summary>
        [Description("F")]
        SetorManual = Funcao,

        [Description("V")]
        Valor = ValorValido,

        [Description("C")]
        MacroArvoreAtividade = Campo
    }
}
