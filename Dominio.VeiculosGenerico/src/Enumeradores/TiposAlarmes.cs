/*
 * Alarm type codes with gaps: 14, 15 and 17 have no member. Casting one of those integers gives a
 * value that Enum.IsDefined rejects and that ToString prints as a bare number.
 */
namespace Dominio.VeiculosGenerico.Enumeradores
{
    public enum TiposAlarmes
    {
        QuebraSequencia = 8,
        QuebraItinerario = 9,
        ChegadaAdiantada = 10,
        ChegadaAtrasada = 11,
        SaidaAdiantada = 12,
        SaidaAtrasada = 13,
        FormacaoComboio = 16,
        SupressaoViagem = 18,
        RotogramaExcessoVelocidadeComChuva = 19,
        RotogramaExcessoVelocidadeSemChuva = 20,
        RotogramaParadaIndevida = 21,
        RotogramaRestricaoHorario = 22,
        QuebraPlanejamento = 23,
        AtrasoOperacao = 24,
        Comboio = 25
    }
}
