namespace Contexto.Setores.Tipos.ApontamentoFlagPosicaoVetor
{
    /// <summary>
    ///  Enum de referencia às flags de posição dos campos do tipo CAMPO.
    /// </summary>
    public enum FlagCampo
    {
        /// <summary>
        /// Flag de posicão que armazena informações referente ao campo chave
        /// </summary>
        CampoChave = 9,

        /// <summary>
        /// Flag que armazena o campo Autoincremento
        /// </summary>
        AutoIncremento = 10,

        /// <summary>
        /// Flag que armazena o campo Digito Verificador.
        /// </summary>
        DigVerificador = 11,

        /// <summary>
        /// Flag de posicão que armazena informações referente a leitura automática do setor.
        /// </summary>
        LeituraAD = 12,
        
        /// <summary>
        /// Flag de posicão que armazena informações que especifica que a coordenada é uma parada.
        /// </summary>
        ApontamentoPorParada = 13,

        /// <summary>
        /// Flag de posicão que armazena informações no que se refere a que a macro necessita de validação.
        /// </summary>
        CampoRequerValidacao = 14,

        /// <summary>
        /// Flag de posicão que armazena informações se a macro requer confirmação.
        /// </summary>
        CampoRequerConfirmacao = 15,
        
        /// <summary>
        /// Flag de posicão que armazena informações se a macro é Atividade.
        /// </summary>
        CampoAtividade = 16,

        /// <summary>
        /// Flag que segnifica que o campo é "Retorno".
        /// </summary>
        CampoRetorno = 17,

        /// <summary>
        /// Flag que indica se é parcial por motorista.
        /// </summary>
        ParcialPorMotorista= 18,

        /// <summary>
        /// Flag que junto com o a lighstone Número do cliente. " Essa combinação serve para verificar se o aponatmento é de um cliente "
        /// </summary>
        CampoCliente = 19,

        /// <summary>
        /// Nivel 1 da tubela de chave estrangeira
        /// </summary>
        TabelaNivel1 = 20,

        /// <summary>
        /// Nivel 2 da tubela de chave estrangeira 
        /// </summary>
        TabelaNivel2 = 21,

        /// <summary>
        /// Nivel 3 da tubela de chave estrangeira
        /// </summary>
        TabelaNivel3 = 22,

        /// <summary>
        /// Flag que representa se o campo é um peso
        /// </summary>
        Peso = 23,

        /// <summary>
        /// Flag que representa se o campo é codigo de coletor
        /// </summary>
        Coletor = 24,

        /// <summary>
        /// Flag que representa se o campo é de troca de motorista
        /// </summary>
        TrocaMotorista = 25,

        /// <summary>
        /// Flag que identifica se o campo é do setor COLETA
        /// </summary>
        SetorColeta = 26,

        /// <summary>
        /// Flag que identifica se o campo é do setor de descarga
        /// </summary>
        CampoDescarga = 27,

        /// <summary>
        /// Flag que identifica se o campo é ticket pesagem
        /// </summary>
        TicketPesagem = 28,

        /// <summary>
        /// Flag que identifica se o campo é Aterro
        /// </summary>
        Aterro = 29,

        /// <summary>
        /// Flag que identifica se o campo é Inicio de Descarga
        /// </summary>
        InicioDescarga = 30,

        /// <summary>
        /// Flag que identifica se o campo é Fim Descarga
        /// </summary>
        FimDescarga = 31
    }
}
