/*
 * Four area levels whose values put Setor (2) before Regiao (3). This differs from the chain order
 * used in the link names.
 */
namespace Dominio.DemandaTarefa.Enumeradores
{
    using System.ComponentModel;

    public enum TipoForma
    {
        [Description("MacroSetor")]
        MacroSetor = 1,

        [Description("Setor")]
        Setor = 2,

        [Description("Regiao")]
        Regiao = 3,

        [Description("Bairro")]
        Bairro = 4,
    }
}
