/*
 * Numbers user event packet kinds with explicit values from 1 to 16, so each integer stays fixed
 * even if members are reordered. The default value 0 names no member.
 */
namespace Dominio.Veiculos.Enumeradores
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

        QuantidadeAlarmesPendentes = 12,

        AlarmePanico = 13,

        QuantidadeAlarmesOperacao = 14,

        NotificacaoManutencao = 15,

        AtualizarMotorista = 16
    }
}
