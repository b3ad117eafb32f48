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
        AlarmesJustificativasInval
    }
}
