namespace Dominio.Veiculos.Enumeradores
{
    /// <summary>
    /// Condição para busca adicional de históricos veiculares.
    /// </summary>
    public enum CondicaoBuscaHistorico
    {
        /// <summary>
        /// Posteriores à data de busca informada.
        /// </summary>
        Posterior = 1,

        /// <summary>
        /// Anteriores à data de busca informada.
        /// </summary>
        Anterior = 2,

        /// <summary>
        /// Completo, todos os históricos em todos os dias.
        /// </summary>
        Completo = 3,

        // Nome com que o contexto de um alarme pede os pontos em volta da data, o ponto da
        // própria data incluído.
        TodosMenoresQueData = Completo
    }
}
