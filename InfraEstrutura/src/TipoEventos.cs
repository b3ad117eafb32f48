namespace InfraEstrutura
{
    /// <summary>
    /// Values run from 0 in declaration order; reordering changes the codes sent to consumers.
    /// </summary>
    public enum TipoEventoDemanda
    {
        NovaDemanda,
        NovoApontamento,
        AlteracaoDemanda,
        ExclusaoDemanda,
        // Nomes com que o domínio de demandas e tarefas publica e lê os mesmos eventos.
        DEMANDA_CRIADA = NovaDemanda,
        InserirApontamento = NovaDemanda,
        ApontamentoDemanda = NovoApontamento,
        AtualizarApontamento = NovoApontamento,
        DEMANDA_ATUALIZADA = AlteracaoDemanda,
        DEMANDA_EXCLUIDA = ExclusaoDemanda
    }

    /// <summary>
    /// Members are numbered implicitly from 0, and Desconexao is pinned to 8, which matches its
    /// position. Inserting a member above it would create a duplicate value.
    /// </summary>
    public enum TipoEventoOperacao
    {
        /// <summary>
        /// Solicita recarregamento das FCVs do Mapa
        /// </summary>
        RecarregarFCVs,
        /// <summary>
        /// Solicita recarregamento dos alarmes recebidos
        /// </summary>
        RecarregarAlarmes,
        /// <summary>
        /// Faz atualização da FCV selecionada (na grade)
        /// e atualiza FCV(ão) no mapa
        /// </summary>
        FCVAtualizada,
        /// <summary>
        /// Solicita atualização da Posição da FCV no mapa
        /// </summary>
        PosicaoFCVAtualizada,
        /// <summary>
        /// Indica que a lista contém novas FCVs que entraram em operação
        /// </summary>
        NovasFCVs,
        /// <summary>
        /// Indica grid de FCVs que devem ser removidas do mapa
        /// </summary>
        RemoverFCVs,
        /// <summary>
        /// Indica que o alarme tratado gerou evento de fim de evento
        /// que deve ser exibido pelo mapa
        /// </summary>
        AlarmeTratado,
        /// <summary>
        /// Evento relacionado com os status da FCV
        /// </summary>
        Indefinido,
        /// <summary>
        /// Usada pela conexão com serviço de FCVs, para indicar
        /// qual o grupo pertence a outra tela do sistema e assim 
        /// poder ser feita a desconexão
        /// </summary>
        Desconexao = 8,
        /// <summary>
        /// Continues from Desconexao, so this is 9 and the following members count up from there.
        /// </summary>
        FCVAtualizadaPorAlteracaoAlarme,
        FCVAtualizadaAlarmeEstornado,
        PontoOnibusAtualizado,

        AlarmeSaidaNaoRealizada,
        IndicadorComAtraso,
        IndicadorNaoExecutadas,
        IndicadorNaoIniciadas,
        // Nomes com que o domínio de operação publica e lê os mesmos eventos: no barramento
        // (BusMQObservable e os comandos de alarme) e na tela pelo SignalR.
        FcvAtualizadaSignalR = RecarregarFCVs,
        AtualizarAlarmes = RecarregarAlarmes,
        HistoricoAlarmeComboioEvent = RecarregarAlarmes,
        AtualizarResumoAlarmes = RecarregarAlarmes,
        RecarregarAlarme = RecarregarAlarmes,
        AtualizarFcv = FCVAtualizada,
        FCVEvent = FCVAtualizada,
        AtualizarFCV = FCVAtualizada,
        AtualizarVeiculosComAlarmes = FCVAtualizada,
        AtualizacaoPosicao = PosicaoFCVAtualizada,
        AtualizarPosicaoFCV = PosicaoFCVAtualizada,
        AtualizarPosicao = PosicaoFCVAtualizada,
        AtualizarFcvs = NovasFCVs,
        RemoverFcvCache = RemoverFCVs,
        AtualizarFCVFinalizada = RemoverFCVs,
        FcvRemover = RemoverFCVs,
        TratarAlarme = AlarmeTratado,
        HistoricoAlarmeEvent = AlarmeTratado,
        AtualizarResumoFCV = FCVAtualizadaPorAlteracaoAlarme,
        AtualizarFCVPorAlarme = FCVAtualizadaPorAlteracaoAlarme,
        TratarAlarmeEstornado = FCVAtualizadaAlarmeEstornado,
        AtualizarPontoOnibus = PontoOnibusAtualizado,
        RecarregarPontoOnibus = PontoOnibusAtualizado,
        AlarmeSaidaThreeMinutos = AlarmeSaidaNaoRealizada,
        ExibirAlarmeSaidaNaoRealizada = AlarmeSaidaNaoRealizada,
        AtualizarFCVComAtraso = IndicadorComAtraso,
        RecarregarComAtraso = IndicadorComAtraso,
        AtualizarFCVNaoExecutadas = IndicadorNaoExecutadas,
        AtualizarFCVNaoIniciadas = IndicadorNaoIniciadas,
        // Nomes com que o RalriLio publica os eventos do barramento de rastreamento na fila da
        // operação e nas notificações da apresentação.
        RecarregarCache = RecarregarFCVs,
        RecarregarLinhasTabela = FCVAtualizada,
        AtualizarRastreamento = PosicaoFCVAtualizada,
        AlterarLinhasTabela = NovasFCVs,
        AtualizarLinhasTabela = RecarregarAlarmes,
        RemoverLinhaTabela = RemoverFCVs,
        BridgeDesconectado = Desconexao
    }

    /// <summary>
    /// Values are implicit from 0, so new members must be appended at the end to keep existing
    /// codes.
    /// </summary>
    public enum TipoEventoVeiculo
    {
        PosicaoAtualizada,
        AlarmeNovo,
        AlarmeAtualizado,
        /// <summary>
        /// Evento resposável em enviar atualização de veículos devido 
        /// a alguma alteração do seu status de comunicação.
        /// </summary>
        AtualizarStatus,
        Indefinido,
        RemoverVeiculos,
        NovosVeiculos,
        VeiculoAtualizado,
        AdicionadaMensagemChatOperacao,
        AtualizacaoAlarme,
        OperacoesAtualizadas,
        RecarregarOperacoesVeiculo,
        QuantidadeAlarmesPendentes
        ,ReprocessamentoAlarmes,
        QuantidadesAlarmesOperacao,
        // Nome com que o domínio de operação publica a contagem de alarmes depois de tratar um alarme.
        AlarmeCriado = QuantidadesAlarmesOperacao,
        // Nomes com que o RalriLio publica os eventos do barramento para a consulta de veículos.
        AtualizarConsultaVeiculos = OperacoesAtualizadas,
        InserirLinhaTabela = NovosVeiculos,
        AtualizarLinhaTabela = VeiculoAtualizado,
        RemoverLinhaTabela = RemoverVeiculos,
        RecarregarCacheNaApresentacao = RecarregarOperacoesVeiculo,
        // Nomes com que o sinótico de veículos publica e lê os mesmos eventos (DBClientMQObservable);
        // os três últimos só são aceitos e ignorados, por isso têm valores próprios.
        NenhumDeFinido = Indefinido,
        Alarme = AlarmeAtualizado,
        VeiculoRemover = RemoverVeiculos,
        VeiculoAdicionar = NovosVeiculos,
        VeiculoAtualizar = VeiculoAtualizado,
        ChatOperacao = AdicionadaMensagemChatOperacao,
        AtualizacaoAlarmes = AtualizacaoAlarme,
        RecarregarOperacoesVeiculos = RecarregarOperacoesVeiculo,
        ReprocessarAlarmes = ReprocessamentoAlarmes,
        QuantidadeAlarmesOperacao = QuantidadesAlarmesOperacao,
        AlarmeExcluir = 15,
        VeiculoExcluir = 16,
        AtualizacaoAlarmesRFID = 17
    }

    /// <summary>
    /// Starts at 1, unlike the other event enums; 0 is not a defined member.
    /// </summary>
    public enum TipoEventoTarefa
    {
        NovoApontamento = 1,
        NovaTarefa,
        AlteracaoTarefa,
        ExclusaoTarefa,
        // Nomes com que o domínio de demandas e tarefas publica e lê os mesmos eventos.
        ApontamentoTarefa = NovoApontamento,
        InserirTarefa = NovoApontamento,
        TAREFA_CRIADA = NovaTarefa,
        TAREFA_ATUALIZADA = AlteracaoTarefa,
        TAREFA_EXCLUIDA = ExclusaoTarefa
    }

    /// <summary>
    /// Implicit numbering from 0; append new members at the end so existing codes stay the same.
    /// </summary>
    public enum TipoEventoChatOperacao
    {
        IniciarSessao,
        FinalizarSessao,
        ValidarRequestMatriculaMotorista,
        CarregarMensagens,
        CarregarMensagem,
        AdicionarMensagem,
        CarregarSessaoAtiva,
        ValidarRequestAutorizacaoSessao,
        CarregarMD5TabletsVeiculos,
        AgrupamentoControle,
        ReutilizarSessao,
        AdicionarMensagemOperador,
        AdicionarGrupo,
        LeituraDeGrupo
    }

    /// <summary>
    /// Tipo da Informacao Gerada em Log
    /// </summary>
    public enum TipoInfoLogger
    {
        Eventos,
        Geral,
        ParametroEntrada = Geral,
        TASK = Geral,
        Alerta = Geral,
        Memoria = Geral,
        SomenteGravarArquivo = Geral,
        // Nomes com que o sinótico de veículos genéricos classifica as suas mensagens.
        Informacao = Geral,
        Info = Geral,
        Erro = Geral,
        Aviso = Geral,
        // Nomes com que o sinótico de veículos classifica as suas mensagens.
        Padrao = Geral,
        Debug = Geral,
        Depuracao = Geral
    }
}
