namespace Contexto.Setores.Tipos.ApontamentoFlagPosicaoVetor
{
    /// <summary>
    /// Enumerador com as flags de valores válidos dos campos macros (FROTA_SETORES.T_MACRO).
    /// </summary>
    public enum FlagValorValido
    {
        /// <summary>
        /// Flag de posição para identificar a macro do tipo fim de sessão.
        /// </summary>
        Logout = 9,

        /// <summary>
        /// Flag de posição para identificar a macro do tipo busca atividade.
        /// </summary>
        RequisitarAtividade = 10,

        /// <summary>
        /// Flag de posição para identificar a macro do tipo finaliza setor.
        /// </summary>
        FinalizarSetor = 11,

        /// <summary>
        /// Flag de posição para identificar a macro do tipo inicia coleta.
        /// </summary>
        IniciarColeta = 12,

        /// <summary>
        /// Flag de posição para identificar a macro do tipo finaliza coleta.
        /// </summary>
        FinalizarColeta = 13,

        /// <summary>
        /// Flag de posiçã para identificar a macro do tipo inicia refeicao
        /// </summary>
        InicioRefeicao = 14,

        /// <summary>
        /// Flag de posiçã para identificar a macro do tipo fim refeicao
        /// </summary>
        FimRefeicao = 15,

        /// <summary>
        /// Flag de posiçã para identificar a macro do tipo inicio de sos
        /// </summary>
        SosInicio = 16,

        /// <summary>
        /// Flag de posiçã para identificar a macro do tipo fim de sos
        /// </summary>
        SosFim = 17,

        /// <summary>
        /// Flag de posiçã para identificar a macro do tipo acionamento
        /// </summary>
        Acionamento = 19,

        /// <summary>
        /// Flag de posiçã para identificar a macro do tipo desacionamento
        /// </summary>
        Desacionamento = 20,

        /// <summary>
        /// Flag de posição para identificar a macro do tipo descarga.
        /// </summary>
        Descarga = 22,

        /// <summary>
        /// Flag de posição para identificar a macro do tipo da parada inicio.
        /// </summary>
        ParadaInicio = 23,

        /// <summary>
        /// Flag de posição para identificar a macro do tipo da parada fim.
        /// </summary>
        ParadaFim = 24
    }
}
