/*
 * Finalized flag; reactivation writes Descricao(), F or T, into Finalizado.
 */
using System.ComponentModel;

namespace Dominio.Motoristas.Enumeradores
{
    public enum ConvocacaoFinalizada
    {
        [Description("F")]
        Nao = 0,

        [Description("T")]
        Sim = 1
    }
}
