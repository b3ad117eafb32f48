namespace Dominio.Operacao.Enumeradores
{
    /// <summary>
    /// Opções de situação da FCV na tela, por status; cada valor é o do enumerador de estados
    /// daquele status (EstadosFCVAtiva, EstadosFCVInativa, EstadosFCVFinalizada), que o filtro lê.
    /// </summary>
    public enum EnumOperacoesStatusSituacao
    {
        Habilitada = EstadosFCVAtiva.AtivaSemRestricao,

        HabilitadaPorLinha = EstadosFCVAtiva.InconformidadeEnlaceVigente,

        HabilitadaPorTempo = EstadosFCVAtiva.InconformidadePrevisaoChegadaAdiantada,

        AguardandoHistorico = EstadosFCVAtiva.AguardandoHistorico,

        HabilitadaPorHorario = EstadosFCVAtiva.InconformidadeEnlacePlanejado,

        HabilitadaPorTempoChegadaAtrasado = EstadosFCVAtiva.InconformidadePrevisaoChegadaAtrasada,

        Desabilitada = EstadosFCVInativa.InativaSemRestricao,

        DesabilitadaPorErroExecucao = EstadosFCVInativa.NaoExecutada,

        DesabilitadaPorErroInicializacao = EstadosFCVInativa.NaoIniciada,

        Valida = EstadosFCVFinalizada.Valida,

        Anulada = EstadosFCVFinalizada.Anulada
    }
}
