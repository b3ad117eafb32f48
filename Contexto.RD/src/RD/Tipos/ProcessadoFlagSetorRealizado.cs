using System.ComponentModel;

namespace Contexto.RD.Tipos
{
    /// <summary>
    /// FlagProcessado - SetorRealizado
    /// </summary>
    public enum ProcessadoFlagSetorRealizado
    {
        /// <summary>
        /// P
        /// </summary>
        [Description("P")]
        Pendente = 1,

        /// <summary>
        /// T
        /// </summary>
        [Description("T")]
        Processado = 2,

        /// <summary>
        ///  R
        /// </summary>
        [Description("R")]
        Reprocessando = 3,

        /// <summary>
        /// D
        /// </summary>
        [Description("D")]
        Deletado = 4,

        /// <summary>
        /// Outros nomes: não processado é pendente, "S" é processado, reprocessar é reprocessando e
        /// um setor sem rota não tem o que processar.
        /// </summary>
        [Description("P")]
        NaoProcessado = Pendente,

        [Description("P")]
        Nao = Pendente,

        [Description("T")]
        S = Processado,

        [Description("R")]
        Reprocessar = Reprocessando,

        [Description("T")]
        SemRota = Processado
    }
}
