namespace Dominio.Operacao.Enumeradores
{
    /// <summary>
    /// Explicit values; keep them fixed if they are stored or exchanged.
    /// </summary>
    public enum EstadosFCVAtiva
    {
        AtivaSemRestricao = 0,

        InconformidadeEnlaceVigente = 1,

        InconformidadePrevisaoChegadaAdiantada = 2,

        AguardandoHistorico = 3,

        InconformidadeEnlacePlanejado = 4,

        InconformidadePrevisaoChegadaAtrasada = 5
    }

    public enum EstadosFCVFinalizada
    {
        Valida = 0,

        Anulada = 1
    }

    public enum EstadosFCVInativa
    {
        InativaSemRestricao = 0,

        /// <summary>
        /// Written as shifts but equal to 1 and 2, so these values can also be read as flags.
        /// </summary>
        NaoExecutada = 1<<0,

        NaoIniciada = 1<<1
    }
}
