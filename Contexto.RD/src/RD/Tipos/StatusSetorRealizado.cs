using System.ComponentModel;

namespace Contexto.RD.Tipos
{
    /// <summary>
    /// DM_STATUS | GRC.T_SETOR_REALIZADO
    /// </summary>
    public enum StatusSetorRealizado
    {
        /// <summary>
        /// P
        /// </summary>
        [Description("P")]
        Pendente = 1,

        /// <summary>
        /// H
        /// </summary>
        [Description("H")]
        Homologado = 2,

        /// <summary>
        /// A
        /// </summary>
        [Description("A")]
        Alterado = 3,

        /// <summary>
        /// R - RD automática recuperada
        /// </summary>
        [Description("R")]
        R = 4,

        /// <summary>
        /// Outros nomes: a RD devolvida à correção volta a pendente e a conclusão manual é a
        /// alteração.
        /// </summary>
        [Description("P")]
        PendenteCorrecaoTarefaRdNaoRealizada = Pendente,

        [Description("A")]
        ConclusaoManual = Alterado
    }
}
