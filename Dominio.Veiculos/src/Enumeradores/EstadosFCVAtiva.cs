namespace Dominio.Veiculos.Enumeradores
{
    /// <summary>
    /// Status FCV Ativa
    /// </summary>
    public enum EstadosFCVAtiva
    {
        /// <summary>
        /// Ativa sem restrição
        /// </summary>
        AtivaSemRestricao = 0,

        /// <summary>
        /// Ativa, aguardando fim da viagem para finalizar
        /// </summary>
        InconformidadeEnlaceVigente,

        /// <summary>
        /// Ativa, inconformidade de previsão de chegada adiantada
        /// </summary>
        InconformidadePrevisaoChegadaAdiantada,

        /// <summary>
        /// Aguardando histórico
        /// </summary>
        AguardandoHistorico,

        /// <summary>
        /// Ativa, inconformidade enlace não iniciado, planejado
        /// </summary>
        InconformidadeEnlacePlanejado,

        /// <summary>
        /// Ativa, inconformidade envio atrasado
        /// </summary>
        InconformidadePrevisaoChegadaAtrasada,
    }
}
