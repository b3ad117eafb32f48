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
        Exclusao = 2
    }
}
