namespace Dominio.Comum.Enumeradores
{
    /// <summary>
    /// Permission codes in the 4000 range; some numbers in the range are skipped, so values are
    /// fixed and must not be renumbered.
    /// </summary>
    public enum PermissoesColeta
    {
        FerramentaAlarmesNotificacao = 4001,
        FerramentaFiltro = 4002,
        DetalhesFerramentaContestacao = 4004,
        DetalhesFerramentaCamadas = 4005,
        DetalhesRotasPlanejadas = 4006,
        DetalhesRotasCompletas = 4007,
        DetalhesVisualizarViagens = 4008,
        DetalhesVisualizarPacmans = 4009,
        DetalhesFerramentaFiltro = 4010,
        ContestacaoFerramentaFiltro = 4012,
        ContestacaoDetalhesFerramentaCamadas = 4014,
        ContestacaoDetalhesFerramentaContestacao = 4015      
    }
}

namespace Dominio.Comum.Enumeradores
{
    /// <summary>
    /// Description holds the one-letter code for each map provider.
    /// </summary>
    public enum EMapType
    {
        [System.ComponentModel.Description("O")]
        OpenStreetMap,
        [System.ComponentModel.Description("G")]
        Google
    }
}

namespace Dominio.Comum.Enumeradores
{
    /// <summary>
    /// Values are stored codes and Description is the table name, so neither may change without the
    /// data.
    /// </summary>
    public enum TabelasVerticaisConfiguracao
    {
        [System.ComponentModel.Description("TB_MOTORISTAS_VERT")]
        Motorista = 2,
        [System.ComponentModel.Description("TBL_SJU")]
        Justificativas = 3,
        [System.ComponentModel.Description("TBL_SJI")]
        JustificativasInvalidacao = 4,
        [System.ComponentModel.Description("TBL_SJJ")]
        JustificativaJornada = 5
    }

    /// <summary>
    /// Description is the column name in the driver vertical table. Values are implicit, so
    /// reordering changes them.
    /// </summary>
    public enum TabVerMotoristaCampos
    {
        [System.ComponentModel.Description("CPO_CODIGO")]
        Codigo,
        [System.ComponentModel.Description("CPO_CRACHA")]
        Cracha,
        [System.ComponentModel.Description("CPO_APAGADO")]
        Apagado,
        [System.ComponentModel.Description("CPO_STATUS")]
        Status,
        [System.ComponentModel.Description("CPO_NOME")]
        Nome,
        [System.ComponentModel.Description("CPO_MINERADO")]
        Minerado,
        [System.ComponentModel.Description("CPO_MATRICULA")]
        Matricula,
        [System.ComponentModel.Description("CPO_RFID")]
        Rfid,
        [System.ComponentModel.Description("CPO_OPERACAO")]
        Operacao
    }

    /// <summary>
    /// Justificative and invalidation tables name the visibility column the same way.
    /// </summary>
    public enum TabVertJustificativaCampos
    {
        [System.ComponentModel.Description("COD_JUS")]
        Codigo,
        [System.ComponentModel.Description("DES_JUS")]
        Descricao,
        [System.ComponentModel.Description("VIS_PRE")]
        VisivelPrefeitura
    }
    public enum TabVertJustificativaInvalidaCampos
    {
        [System.ComponentModel.Description("COD_JUI")]
        Codigo,
        [System.ComponentModel.Description("DES_JUI")]
        Descricao,
        [System.ComponentModel.Description("VIS_PRE")]
        VisivelPrefeitura
    }
}

namespace Dominio.Comum.Enumeradores
{
    /// <summary>
    /// Chave is 2 and Retorno is 1, so the order of the members does not match their values.
    /// </summary>
    public enum TipoCampoChaveRetorno
    {
        Chave = 2,

        Retorno = 1
    }
}

namespace Dominio.Comum.Enumeradores
{
    /// <summary>
    /// enum com os tipos de alãrmes existentes
    /// </summary>
    public enum TiposAlarme
    {
        /// <summary>
        /// Codes are not contiguous and must match stored alarm types exactly.
        /// </summary>
        QuebraSequencia =  8,
        QuebraItinerario = 9,
        ChegadaAdiantada = 10,
        ChegadaAtrasada = 11,
        SaidaAdiantada = 12,
        SaidaAtrasada = 13,
        FormacaoComboio = 16,
        SupressaoViagem = 18,
        RotogramaExcessoVelocidadeComChuva = 19,
        RotogramaExcessoVelocidadeSemChuva = 20,
        RotogramaParadaIndevida = 21,
        RotogramaRestricaoHorario = 22,
        QuebraPlanejamento = 23,
        AtrasoOperacao = 24,
        Comboio = 25,
        SaidaNaoRealizada = 26,
        // Nomes com que a área de operação lê os alarmes de horário e de rotograma.
        AdiantamentoChegada = ChegadaAdiantada,
        AtrasoChegada = ChegadaAtrasada,
        AdiantamentoSaida = SaidaAdiantada,
        AtrasoSaida = SaidaAtrasada,
        RotogramaExcessoVelocidadeChuva = RotogramaExcessoVelocidadeComChuva,
        // Nomes com que os detalhes da operação leem os alarmes de viagem, de comboio e de planejamento.
        IniAdiantadoViagem = SaidaAdiantada,
        IniAtrasadoViagem = SaidaAtrasada,
        FimAdiantadoViagem = ChegadaAdiantada,
        FimAtrasadoViagem = ChegadaAtrasada,
        Adiantado = ChegadaAdiantada,
        Atrasado = ChegadaAtrasada,
        QuebraPlanejamentoViagem = QuebraPlanejamento,
        ComboioInconsistente = Comboio,
        ExcessoVelocidadePonto = RotogramaExcessoVelocidadeComChuva,
        ExcessoVelocidadeTrecho = RotogramaExcessoVelocidadeSemChuva,
        // Tipos que os detalhes da operação distinguem e que não têm código entre os acima: valores
        // próprios, fora da faixa dos códigos conhecidos.
        Motorista = 101,
        Lotacao = 102,
        Seguinte = 103,
        Anterior = 104,
        ExcessoVelocidade = 105,
        ExcessoForaPistaVelocidade = 106,
        ExcessoPista = 107,
        ExcessoForaPista = 108,
        DetalheBaixaVelocidadePonto = 109,
        AlarmeAtrasoEmRotaEmViagem = 110,
        AlarmeAtrasoEmRotaSemViagem = 111,
        AlarmeAdiantamentoEmRotaEmViagem = 112,
        AlarmeAdiantamentoEmRotaSemViagem = 113,
        AlarmePontoAnteriorTrajeto = 114,
        AlarmePontoPosteriorTrajeto = 115,
        ExecucaoDivergnteGps = 116,
        ExecucaoPontosForaDaRota = 117,
        DivergenciaOperacao = 118,
        EventoAderenciaRota = 119,
        EventoDesvioRota = 120,
        TempoExcessoConsultaTerminalIntra = 121,
        ExcessoPermanenciaSemOcorrencia = 122
    }
}

namespace Dominio.Comum.Enumeradores
{
    public enum TiposDependentes
    {
        Tabela = 1, // Tabela do banco de dados
        Veiculos = 2,
        Dispositivos = 3,
        // Nomes com que o domínio de operação marca as linhas dos filtros: sem tipo de dependente, ou
        // com as tabelas da linha como dependentes.
        INDEPENDENTE = 0,
        LinhasTabelas = Tabela,
        // Nomes com que o sinótico de veículos marca as operações dos filtros de veículos e de
        // dispositivos.
        Veiculo = Veiculos,
        Dispositivo = Dispositivos
    }

    /// <summary>
    /// Tipo passed when handling alarms: handling or editing.
    /// </summary>
    public enum TiposTratamento
    {
        Tratamento = 1, 
        Edicao = 2,
        // Nomes com que a API de comando da operação avisa o tratamento e a edição de alarmes.
        TratarAlarme = Tratamento,
        TratarListaNegra = Edicao,
        TratarEditarAlarme = Edicao,
        // Nomes com que a API de comando dos veículos avisa o tratamento e a edição de alarmes.
        Tratar = Tratamento,
        Editar = Edicao,
    }
}
