using System.ComponentModel;

namespace Contexto.Setores.Tipos
{
    public enum ProcessadoFlagSetorRealizado
    {
        /// <summary>
        /// "T" marks Processado because "P" is already taken by Pendente.
        /// </summary>
        [Description("P")]
        Pendente = 1,

        [Description("T")]
        Processado = 2,

        [Description("R")]
        Reprocessando = 3,

        [Description("D")]
        Deletado = 4,

        /// <summary>
        /// Setor realizado substituído no reprocessamento ou desvinculado do setor.
        /// </summary>
        [Description("A")]
        Alterado = 5,

        /// <summary>
        /// Outros nomes: não processado é pendente; reprocessar e reprocessamento são
        /// reprocessando; processado pelos setores é processado; um setor sem rota não tem o que
        /// processar; as listas de setores deixam de fora os realizados apagados.
        /// </summary>
        [Description("P")]
        NaoProcessado = Pendente,

        [Description("R")]
        Reprocessar = Reprocessando,

        [Description("R")]
        Reprocessamento = Reprocessando,

        [Description("T")]
        ProcessadoSetores = Processado,

        [Description("T")]
        SemRota = Processado,

        [Description("D")]
        FinalizadaPorHoraMaxima = Deletado,

        [Description("D")]
        RealizadaSemControleEspecifico = Deletado
    }
}
