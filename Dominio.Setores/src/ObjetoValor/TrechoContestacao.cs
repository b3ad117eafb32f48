/*
 * Domain name for a contested stretch, adding nothing to ContestacaoTrecho.
 */
using Contexto.Setores.Entidades;

namespace Dominio.Setores.ObjetoValor
{
    public class TrechoContestacao : ContestacaoTrecho
    {
    }
}
