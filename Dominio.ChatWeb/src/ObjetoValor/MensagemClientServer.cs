/*
 * Pairs an integer message type with its payload carried as a string.
 */
namespace Dominio.ChatWeb.ObjetoValor
{
    public class MensagemClientServer
    {
        public int Tipo { get; set; }
        public string Objeto { get; set; }       

    }
}
