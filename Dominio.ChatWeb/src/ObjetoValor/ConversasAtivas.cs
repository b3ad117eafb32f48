/*
 * Plain data holder pairing a user code, an identifier type and a connection ID.
 */
namespace Dominio.ChatWeb.ObjetoValor
{
    public class ConversasAtivas
    {
        public int CodigoUsuario { get; set; }
        public string TipoIdentificador { get; set; }
        public string ConnectionID { get; set; }
    }
}
