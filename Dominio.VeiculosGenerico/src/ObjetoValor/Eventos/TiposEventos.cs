/*
 * Event kinds 1 to 9. NotificacaoManutencao is 9 here but 13 in TipoPacoteEventoUsuario, so values
 * cannot be swapped between the two enums.
 */
namespace Dominio.VeiculosGenerico.ObjetoValor.Eventos
{
    public enum TiposEventos
    {
        AtualizacaoPeriodicos = 1,
        AtualizacaoStatus = 2,
        AtualizacaoAlarmes = 3,
        AtualizacaoAlarmesTratados = 4,
        NotificacaoAlarme = 5,
        NotificacaoQuantidadeAlarme = 6,
        RemoverPopup = 7,
        StatusTempoReal = 8,
        NotificacaoManutencao = 9
    }
}
