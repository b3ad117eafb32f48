/*
 * Alarm rule codes with explicit, non-contiguous values. ProcessaInformacaoAdicional compares them
 * with an alarm's integer RegraOrigem, so renumbering a member changes which alarms match a case.
 */
namespace Dominio.Motoristas.Enumeradores
{
    public enum TiposAlarme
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
