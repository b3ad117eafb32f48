/*
 * Ponto is 1, Pacman is 2 and PontoPacman is 3, which combines both. The last three members are
 * aliases with the same values and Descriptions, so converting one of these values back to a name
 * may give either spelling.
 */
using Contexto.Setores.Entidades;
using InfraEstrutura.Geral.Mensagens;
using System.ComponentModel;

namespace Contexto.Setores.Tipos
{
    public enum TipoContestacaoSetor
    {
        [Description("Por ponto.")]
        Ponto = 1,
        [Description("Por pacman.")]
        Pacman = 2,

        /// <summary>
        /// A empresa permite escolher a contestação por ponto ou por pacman.
        /// </summary>
        [Description("Por ponto e por pacman.")]
        PontoPacman = 3,

        [Description("Por ponto.")]
        Padrao = Ponto,

        [Description("Por pacman.")]
        ContestacaoPorPacman = Pacman,

        [Description("Por ponto e por pacman.")]
        PossibilitarSelecionarTipoContestacao = PontoPacman
    }
}
