/*
 * Chat message codes 0 to 9, each given an explicit value, so reordering or inserting members
 * never changes existing numbers.
 */
namespace Contexto.Veiculos.Enumeradores
{
    public enum InfosChatMensanges
    {
        Default = 0,
        Nao = 1,
        Sim = 2,
        AcidenteTransito = 3,
        QuebraMecanica = 4,
        PneuFurado = 5,
        DesvioViaImpedida = 6,
        Assalto = 7,
        CongestionamentoVia = 8,
        DesconsiderarMensagemAnterior = 9
    }
}
