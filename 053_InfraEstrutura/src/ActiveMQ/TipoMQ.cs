using System.ComponentModel;

namespace InfraEstrutura.ActiveMQ
{
    /// <summary>
    /// Each member's Description is the broker destination name. The member name is only a code
    /// label and often differs from it: ConfiguracaoQueimaPacmans maps to
    /// bribenor.QueimaPlanejamento. Members get implicit values 0, 1, 2 and so on by position, so
    /// inserting one in the middle renumbers every member after it wherever those numbers are
    /// stored or sent.
    /// </summary>
    public enum TipoMQ
    {
        [Description("TempoReal.Operacao")]
        TempoRealOperacao,

        [Description("TempoReal.Veiculos")]
        TempoRealVeiculos,

        [Description("TempoReal.Motorista")]
        TempoRealMotorista,

        [Description("TempoReal.Demandas")]
        TempoRealDemandas,

        [Description("TempoReal.Tarefas")]
        TempoRealTarefas,

        [Description("TempoReal.Terminais.Eventos")]
        TempoRealTerminaisEventos,

        [Description("TempoReal.AreaSombra")]
        TempoRealAreaSombra,

        [Description("TempoReal.Linhas")]
        TempoRealLinhas,

        [Description("NotificacoesServidorDados")]
        NotificacoesServidorDados,

        [Description("ChatOperacao")]
        ChatOperacao,

        /// <summary>
        /// This name is also the prefix of the Bridge names below, but each of those is a separate
        /// destination.
        /// </summary>
        [Description("bribenor.DBClient")]
        DBClientComandosTempoReal,

        [Description("bribenor.DBClient.Bridge.Setores")]
        DBClientSetores,

        [Description("bribenor.DBClient.Bridge.Alarmes")]
        DBClientAlarmes,

        [Description("bribenor.DBClient.Bridge.Periodicos")]
        DBClientPeriodicos,

        [Description("bribenor.DBClient.Bridge.Status")]
        DBClientStatus,

        [Description("bribenor.DBClient.Bridge.StatusComandosTempoReal")]
        DBClientStatusComandosTempoReal,

        [Description("bribenor.DBClient.Bridge.Reprocessamento")]
        DBClientReprocessamentoAlarmes,

        [Description("dalnolia.opassist.alertasmsg.listener")]
        AssistenteOpAlertasMsg,

        [Description("dalnolia.opassist.confi_gmacro.listener")]
        AssistenteOpConfig,

        [Description("dalnolia.rastreamentoweb.editorrotas")]
        EditorRotas,

        [Description("dalnolia.rastreamentoweb.setores")]
        Setores,

        [Description("dalnolia.rastreamentoweb.veiculos.atualizacaostatus")]
        AtualizacaoStatus,

        [Description("dalnolia.rastreamentoweb.finalizacaofcv")]
        FinalizacaoFCV,

        [Description("Rotograma.Importar.Cache.Formas")]
        RotogramaImportarCacheFormas,

        /// <summary>
        /// ActiveMQ destination names are case-sensitive. This one starts with an upper-case B,
        /// unlike the other dalnolia names, and must be used exactly as written.
        /// </summary>
        [Description("Dalnolia.PainelGestao.Veiculos.Manutencao")]
        PainelGestaoVeiculosManutencao,

        [Description("bribenor.QueimaPlanejamento")]
        ConfiguracaoQueimaPacmans,

        [Description("dalnolia.setores.procollect.novosetor")]
        NovoSetor,

        [Description("dalnolia.setores.procollect.atualizarcoordenadas")]
        NovasCoordenadasSetor,

        [Description("dalnolia.internal.configuration.cache.setores.atualizarcache")]
        AtualizarCacheSetor,

        [Description("dalnolia.internal.configuration.cache.veiculos.atualizarcache")]
        AtualizarCacheVeiculo,

        [Description("dalnolia.internal.configuration.cache.setores.cacheatualizado")]
        CacheSetorAtualizado,

        [Description("dalnolia.internal.configuration.cache.veiculos.cacheatualizado")]
        CacheVeiculoAtualizado,
    }
}
