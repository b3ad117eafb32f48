namespace Aplicacao.Geral
{
    /// <summary>
    /// Implemented by data-transfer objects so each one can set up its own mapping.
    /// </summary>
    public interface IMapearDTO
    {
        /// <summary>
        /// Método utilizado para configurar o DTO
        /// </summary>
        void ConfigurarDTO();
    }
}
