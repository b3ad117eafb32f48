namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores
{
    using System.ComponentModel;

    /// <summary>
    /// Descriptions are uppercase text, unlike TiposAcoesDemandaTarefa, whose descriptions keep
    /// mixed case.
    /// </summary>
    public enum TipoAcoesColadorador
    {
        [Description("INCLUSAO")]
        Inclusao = 1,

        [Description("EXCLUSAO")]
        Exclusao = 2,

        // Nomes com que o domínio de demandas e tarefas chama os mesmos valores.
        [Description("INCLUSAO")]
        Incluiu = Inclusao,

        [Description("INCLUSAO")]
        Ativo = Inclusao,

        [Description("INCLUSAO")]
        ENTROU = Inclusao,

        [Description("INCLUSAO")]
        Entrada = Inclusao,

        [Description("EXCLUSAO")]
        Saida = Exclusao
    }
}
