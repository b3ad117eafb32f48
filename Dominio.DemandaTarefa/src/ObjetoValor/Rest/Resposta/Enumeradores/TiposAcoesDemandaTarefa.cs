/*
 * Each action's Description repeats its member name exactly, from Inclusao = 1 to Alteracao = 3.
 */
namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores
{
    using System.ComponentModel;

    public enum TiposAcoesDemandaTarefa
    {
        [Description("Inclusao")]
        Inclusao = 1,

        [Description("Exclusao")]
        Exclusao = 2,

        [Description("Alteracao")]
        Alteracao = 3
    }
}
