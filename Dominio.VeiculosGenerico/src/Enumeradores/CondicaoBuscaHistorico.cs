/*
 * The search condition passed to CarregarHistoricoAdicional. Distintos is another name for
 * Completo, value 3.
 */
namespace Dominio.VeiculosGenerico.Enumeradores
{
    public enum CondicaoBuscaHistorico
    {
        Posterior = 1,
        Anterior = 2,
        Completo = 3,
        Distintos = Completo,
    }
}
