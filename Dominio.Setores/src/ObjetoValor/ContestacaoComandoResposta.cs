/*
 * Adds a CodigoContestacaoHistorico code to the inherited Contestacao and Setor pair.
 */
namespace Dominio.Setores.ObjetoValor
{
    public class ContestacaoComandoResposta : ContestacaoComando
    {
        public int CodigoContestacaoHistorico { get; set; }
    }
}
