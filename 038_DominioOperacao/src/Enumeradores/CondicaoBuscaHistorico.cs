namespace Dominio.Operacao.Enumeradores
{
    /// <summary>
    /// Values start at 1, so default(CondicaoBuscaHistorico), which is 0, is not a named member.
    /// </summary>
    public enum CondicaoBuscaHistorico
    {
        Posterior = 1,
        Anterior = 2,
        Completo = 3,
    }
}
