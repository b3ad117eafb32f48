/*
 * Two enums, both numbered from 1: the origin a persistent connection reports, and the persistent
 * connection kind. Many members are aliases that reuse another member's value.
 */
namespace InfraEstrutura.SignalR
{
    public enum TipoOrigenUsuarioPC
    {
        SinoticoTempoReal = 1,
        SinoticoTempoRealDetalhes = 2,
        Finalizados = 3,
        SinoticoVeiculo = 4,
        SinoticoVeiculoDetalhes = 5,
        ChatOperacao = 6,
        SinoticoSetores = 7,
        SinoticoVeiculosGenericos = 8,
        SinoticoChamados = 9,
        SinoticoVeiculosTCP = 10,
        DemandaTarefaPWA = 11,
        /// <summary>
        /// An alias equals its target, so a switch cannot have cases for both. ToString on a shared
        /// value may return any of its names.
        /// </summary>
        Monitoramento = SinoticoSetores,
        Setores = SinoticoSetores,
        // Nome com que a conexão do tempo real da operação marca a sua origem.
        OperacaoMCZ = SinoticoTempoReal,
        ClientVeiculosGenerico = SinoticoVeiculosGenericos,
        SignalRVeiculosGenerico = SinoticoVeiculosGenericos,
        Veiculos = SinoticoVeiculo,
    }

    public enum TipoPersistenteConnection
    {
        TempoRealPC = 1,
        VeiculoPC = 2,
        ChatOperacaoPC = 3,
        SetoresPC = 4,
        VeiculosGenericoPC = 5,
        DemandaTarefaPC = 6,
        SetoresShapePC = 7,
        TerminaisPC = 8,
        ChatWebPC = 9,
        /// <summary>
        /// Casting 7 gives the value shared by SetoresShapePC and VIEW_DESKTOP.
        /// </summary>
        PC_Setores = SetoresPC,
        DemandaTarefaPersistentConnection = DemandaTarefaPC,
        VIEW_DESKTOP = SetoresShapePC,
        TempoReal = TempoRealPC,
        VeiculosGenerico = VeiculosGenericoPC,
        SignalRVeiculosGenerico = VeiculosGenericoPC,
        VeiculoPeriodico = VeiculosGenericoPC,
        // Nomes com que a área de veículos chama a sua conexão (VeiculoPC).
        PC = VeiculoPC,
        Veicul = VeiculoPC,
        Veiculos = VeiculoPC,
    }
}
