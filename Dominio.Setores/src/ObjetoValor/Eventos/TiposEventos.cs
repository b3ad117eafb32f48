/*
 * Event kinds numbered explicitly from one to eleven, so each value stays fixed if members are
 * reordered, and zero names none.
 */
namespace Dominio.Setores.ObjetoValor.Eventos
{
    public enum TiposEventos
    {
        AtualizacaoPeriodicos = 1,

        AtualizacaoStatus = 2,

        AtualizacaoPacman = 3,

        AtualizacaoSetores = 4,

        AtualizacaoAlarmes = 5,

        AtualizacaoQuantidadeAlarmes = 6,

        AtualizacaoContestacao = 7,

        NovaContestacao = 8,

        UltimoValorTrena = 9,

        AtualizacaoCache = 10,

        SetorAtrasado = 11
    }
}
