/*
 * Two request kinds; each Description attribute repeats its member name.
 */
using System.ComponentModel;

namespace Dominio.Operacao.ObjetoValor.Cortex.Enum{
    public enum EnumSolicitacao{
        [Description("POS")]
        POS,
        [Description("INF")]
        INF
    };
}
