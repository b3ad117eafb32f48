/*
 * Message envelope: an integer type code and a payload kept as a string.
 */
using Dominio.Terminais.Enumeradores;

namespace Dominio.Terminais.ObjetoValor
{
    public class MensagemClientServer
    {
        public int Tipo { get; set; }
        public string Objeto { get; set; }
    }
}
