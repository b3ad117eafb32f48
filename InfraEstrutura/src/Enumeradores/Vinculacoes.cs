using System.ComponentModel;

namespace InfraEstrutura.Enumeradores
{
    /// <summary>
    /// Enumerador das LigacoesPacman
    /// </summary>
    public enum Vinculacoes
    {
        /// <summary>
        /// Each Description is a VIN_ code read as the link key. The members have no explicit
        /// values, so any stored number depends on declaration order, and new members belong at the
        /// end.
        /// </summary>
        [Description("VIN_ACA")]
        AplicacoesConfigAplicacoes,
        [Description("VIN_ACO")]
        ConfigAplicacoesOpcoes,
        [Description("VIN_AJU")]
        AlarmesVeiculosJustificativas,
        [Description("VIN_AJI")]
        AlarmesVeiculosJustificativasInval,
        [Description("VIN_SJU")]
        SetoresJustificativas,
        [Description("VIN_SJI")]
        SetoresJustificativasInval,
        [Description("VIN_PJU")]
        SetoresJustificativasPacman,
        [Description("VIN_PJI")]
        SetoresJustificativasInvalPacman,
        [Description("VIN_SJT")]
        SetoresJustificativasTrechos,
        [Description("VIN_OJU")]
        AlarmesJustificativas,
        [Description("VIN_OJI")]
        AlarmesJustificativasInval,
        // Nomes com que o domínio de operação procura as justificativas dos alarmes.
        [Description("VIN_OJU")]
        Justificativas = AlarmesJustificativas,
        [Description("VIN_OJI")]
        JustificativasInvalidadas = AlarmesJustificativasInval,
        // Nome com que o sinótico de veículos genéricos procura as justificativas de invalidação.
        [Description("VIN_OJI")]
        JustificativasInvalidacao = AlarmesJustificativasInval,
        // Nomes com que a tratativa de alarmes dos setores procura as justificativas.
        [Description("VIN_SJU")]
        TratativaAlarmeTabVertical = SetoresJustificativas,
        [Description("VIN_SJI")]
        EditarAlarme = SetoresJustificativasInval,
        [Description("VIN_PJU")]
        TrechoPacmanAlarme = SetoresJustificativasPacman,
        [Description("VIN_PJI")]
        TrechoPacmanInvalidacaoAlarme = SetoresJustificativasInvalPacman,
        [Description("VIN_SJT")]
        TrechoPacmanJustificativasAlarme = SetoresJustificativasTrechos
    }
}
