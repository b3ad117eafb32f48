namespace Dominio.EditorLinhas.Enumeradores
{
    /// <summary>
    /// Which editor screen is open. The numeric values are fixed explicitly at 0, 1 and 2.
    /// </summary>
    public enum AcaoConfiguracaoLinha
    {
        /// <summary>
        /// Tela de cadastrar
        /// </summary>
        Cadastrar = 0,
        /// <summary>
        /// Tela editar
        /// </summary>
        Editar = 1,
        /// <summary>
        /// Tela de clonar
        /// </summary>
        Clonar = 2
    }
}
