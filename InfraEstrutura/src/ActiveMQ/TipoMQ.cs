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

        [Description("calculoTerminaisDemanda")]
        calculoTerminaisDemanda,

        [Description("busNetCalcularExtensaoRota")]
        busNetCalcularExtensaoRota,

        // Names other parts use for the destinations above (same value and same Description).
        [Description("bribenor.DBClient.Bridge.Status")]
        RastreamentosStatus = DBClientStatus,
        [Description("bribenor.DBClient.Bridge.Alarmes")]
        Alarmes = DBClientAlarmes,
        [Description("bribenor.DBClient.Bridge.Periodicos")]
        Periodicos = DBClientPeriodicos,
        [Description("dalnolia.setores.procollect.novosetor")]
        NovoSetorPlanejado = NovoSetor,
        [Description("dalnolia.setores.procollect.atualizarcoordenadas")]
        NovaCoordenada = NovasCoordenadasSetor,
        [Description("dalnolia.internal.configuration.cache.setores.atualizarcache")]
        AtualizarCache = AtualizarCacheSetor,
        [Description("dalnolia.internal.configuration.cache.setores.cacheatualizado")]
        AtualizouCache = CacheSetorAtualizado,
        [Description("dalnolia.internal.configuration.cache.setores.cacheatualizado")]
        CachesAtualizados = CacheSetorAtualizado,
        [Description("dalnolia.internal.configuration.cache.setores.cacheatualizado")]
        SetoresFilaEventosCache = CacheSetorAtualizado,
        [Description("dalnolia.rastreamentoweb.setores")]
        PRODUTOR_MQ = Setores,
        [Description("bribenor.QueimaPlanejamento")]
        AtualizacaoConfigEmpresa = ConfiguracaoQueimaPacmans,
        [Description("TempoReal.Demandas")]
        TOPICO_DEMANDA = TempoRealDemandas,
        [Description("TempoReal.Demandas")]
        ACTIVE_MQ_DEMANDAS = TempoRealDemandas,
        [Description("TempoReal.Demandas")]
        BIG_DECIDE_FEEDBACK_CONSULTA_DEMANDA = TempoRealDemandas,
        [Description("TempoReal.Tarefas")]
        TOPICO_TAREFA = TempoRealTarefas,
        [Description("TempoReal.Tarefas")]
        ACTIVE_MQ_TAREFAS = TempoRealTarefas,
        [Description("TempoReal.Tarefas")]
        BIG_DECIDE_FEEDBACK_CONSULTA_TAREFA = TempoRealTarefas,
        // Destinos com que o domínio de operação publica e lê: os eventos de FCV e de alarme vão
        // todos para a fila da operação em tempo real.
        [Description("TempoReal.Operacao")]
        OPERACAO = TempoRealOperacao,
        [Description("TempoReal.Operacao")]
        TituloEventoOperacao = TempoRealOperacao,
        [Description("NotificacoesServidorDados")]
        NOTIFICACAO_SERVIDOR_DADOS_OP = NotificacoesServidorDados,
        [Description("TempoReal.Linhas")]
        Web_AtualizarEventos_Linha = TempoRealLinhas,
        [Description("TempoReal.Veiculos")]
        ActiveMQVeiculo = TempoRealVeiculos,
        // Destinos com que o editor de rotas publica e lê os seus eventos (EventoEditorRotas).
        [Description("dalnolia.rastreamentoweb.editorrotas")]
        Editor_Rotas = EditorRotas,
        [Description("dalnolia.rastreamentoweb.editorrotas")]
        EditorRotas_QueueGeocode = EditorRotas,
        [Description("dalnolia.rastreamentoweb.editorrotas")]
        ActiveMQ = EditorRotas,
        // Destinos com que o sinótico de veículos genéricos lê os eventos do DBClient e manda os
        // comandos de tempo real aos rastreadores.
        [Description("bribenor.DBClient.Bridge.Status")]
        REGISTROS = DBClientStatus,
        [Description("bribenor.DBClient.Bridge.Alarmes")]
        ALARMES = DBClientAlarmes,
        [Description("bribenor.DBClient.Bridge.Periodicos")]
        PERIODICOS = DBClientPeriodicos,
        [Description("bribenor.DBClient.Bridge.StatusComandosTempoReal")]
        STATUSTEMPOREAL = DBClientStatusComandosTempoReal,
        [Description("Dalnolia.PainelGestao.Veiculos.Manutencao")]
        MANUTENCAO = PainelGestaoVeiculosManutencao,
        [Description("bribenor.DBClient")]
        Telemetria = DBClientComandosTempoReal,
        // Destinos com que o RalriLio publica os eventos do barramento de rastreamento: operação,
        // veículos, sinótico de terminais e área de sombra; a apresentação é avisada pela fila de
        // notificações do servidor de dados.
        [Description("TempoReal.Operacao")]
        Operacao = TempoRealOperacao,
        [Description("TempoReal.Veiculos")]
        Veiculo = TempoRealVeiculos,
        [Description("TempoReal.Veiculos")]
        DadosVeiculo = TempoRealVeiculos,
        [Description("TempoReal.Terminais.Eventos")]
        SinoticoTerminais = TempoRealTerminaisEventos,
        [Description("TempoReal.AreaSombra")]
        AREASOMBRA = TempoRealAreaSombra,
        [Description("NotificacoesServidorDados")]
        NotificacoesApresentacao = NotificacoesServidorDados,
        // Destinos com que o sinótico de veículos lê o DBClient (ActiveMQ) e publica e lê as suas
        // trocas no RabbitMQ: pontos e alarmes, status, recarga dos caches e sessões de motoristas.
        [Description("bribenor.DBClient.Bridge.Periodicos")]
        PeriodicosMQ = DBClientPeriodicos,
        [Description("bribenor.DBClient.Bridge.Alarmes")]
        AlarmesPendentes = DBClientAlarmes,
        [Description("bribenor.DBClient.Bridge.Status")]
        Status = DBClientStatus,
        [Description("bribenor.DBClient.Bridge.Reprocessamento")]
        ReprocessamentoAlarmes = DBClientReprocessamentoAlarmes,
        [Description("Dalnolia.PainelGestao.Veiculos.Manutencao")]
        NotificacaoManutencoes = PainelGestaoVeiculosManutencao,
        [Description("TempoReal.Veiculos")]
        PontosVeiculos = TempoRealVeiculos,
        [Description("TempoReal.Veiculos")]
        VeiculoExchange = TempoRealVeiculos,
        [Description("dalnolia.rastreamentoweb.veiculos.atualizacaostatus")]
        StatusDb = AtualizacaoStatus,
        [Description("dalnolia.rastreamentoweb.veiculos.atualizacaostatus")]
        StatusVeiculo = AtualizacaoStatus,
        [Description("dalnolia.internal.configuration.cache.veiculos.atualizarcache")]
        RecarregarCaches = AtualizarCacheVeiculo,
        [Description("dalnolia.internal.configuration.cache.veiculos.cacheatualizado")]
        RecarregarMonitoramento = CacheVeiculoAtualizado,
        [Description("TempoReal.Motorista")]
        VEICULOS_TEMP = TempoRealMotorista,
        [Description("TempoReal.Motorista")]
        EventosMotoristaDb = TempoRealMotorista,
        [Description("TempoReal.Motorista")]
        VeiculosAtivosMotoristaDesacopladoReceptor = TempoRealMotorista,
    }
}
