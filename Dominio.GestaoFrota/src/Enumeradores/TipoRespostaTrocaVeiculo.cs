namespace Dominio.GestaoFrota.Enumeradores
{
    /// <summary>
    /// Outcome of swap validation; only ValidacaoOk signals plain success.
    /// </summary>
    public enum TipoRespostaTrocaVeiculo
    {
        ValidacaoOk = 0,
        AvisoDeFcvProxima = 1,
        NecessidadeDeConfirmacao = 2,
        /// <summary>
        /// Start date later than end date marks an invalid range.
        /// </summary>
        DataInicioMaiorQueDataFim = 3,
        // Nome com que a troca de veículo da operação lê a validação sem restrição.
        Sucesso = ValidacaoOk
    }
}
