namespace Contexto.Setores.Tipos.ApontamentoFlagPosicaoVetor
{
    /// <summary>
    ///  Enum de referencia a flag que verifica se o campo en questão é do tipo FUNÇÃO.
    /// </summary>
    public enum FlagFuncao
    {
        /// <summary>
        /// Referencia a flag que determina se é um iniciar de funcão.
        /// </summary>
        IniciarFuncao = 11,

        /// <summary>
        /// Referencia a flag que determina se é um carregamento de dados
        /// </summary>
        CargaDados = 12
    }
}
