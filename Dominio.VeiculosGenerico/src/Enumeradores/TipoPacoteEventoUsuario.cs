/*
 * Packet kinds numbered 1 to 13 with no gaps. The explicit numbers keep each value fixed if
 * members are reordered, and 0 matches no member.
 */
namespace Dominio.VeiculosGenerico.Enumeradores
{
    public enum TipoPacoteEventoUsuario
    {
        Periodico = 1,
        Status = 2,
        Alarme = 3,
        Filtro = 4,
        AlarmeNovo = 5,
        RemoverVeiculoLinha = 6,
        AtualizarVeiculoLinha = 7,
        MensagemAdicionadaChatOperacao = 8,
        AtualizacaoAlarme = 9,
        OperacoesInsercoesAtualizacoes = 10,
        OperacoesExlusoes = 11,
        TratarAlarmeVeiculo = 12,
        NotificacaoManutencao = 13
    }
}
