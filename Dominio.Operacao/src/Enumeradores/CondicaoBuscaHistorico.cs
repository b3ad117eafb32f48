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
        // Nome com que o histórico do tempo real pede os pontos a partir de uma data.
        ApartirData = Posterior,
        // Nomes com que os detalhes da operação pedem os pontos antes/depois de uma data, ou
        // desde o início da viagem.
        Antes = Anterior,
        AnteriorMenorIgual = Anterior,
        Depois = Posterior,
        PosteriorMaiorIgual = Posterior,
        Igual = Posterior,
        PeriodoExecucao = Posterior
    }
}
