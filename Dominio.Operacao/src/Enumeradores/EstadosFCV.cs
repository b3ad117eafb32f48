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

        InconformidadePrevisaoChegadaAtrasada = 5,

        // Nome com que o sinótico de terminais do RalriLio lê a FCV ativa e posicionada sem restrição.
        Posicionado = AtivaSemRestricao,
        // Nome com que o tempo real lê a FCV ativa ainda sem previsão (aguardando histórico).
        SemPrevisaoGPD = AguardandoHistorico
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
