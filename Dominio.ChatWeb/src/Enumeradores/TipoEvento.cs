namespace Dominio.ChatWeb.Enumeradores
{
    /// <summary>
    /// Enumerador que contém os tipos de eventos de disparo do motorista
    /// </summary>
    public enum TipoEvento
    {
        /// <summary>
        /// The values are powers of two, so they combine: MotoristaOnline | ConnectionID is 10.
        /// </summary>
        UsuarioDesconectado = 1,
        MotoristaOnline = 2,
        Instalador = 4,
        ConnectionID = 8,
    }
}
