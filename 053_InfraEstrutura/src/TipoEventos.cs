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
        ExclusaoDemanda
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
        IndicadorNaoIniciadas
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
        QuantidadesAlarmesOperacao
    }

    /// <summary>
    /// Starts at 1, unlike the other event enums; 0 is not a defined member.
    /// </summary>
    public enum TipoEventoTarefa
    {
        NovoApontamento = 1,
        NovaTarefa,
        AlteracaoTarefa,
        ExclusaoTarefa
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
        Geral
    }
}
