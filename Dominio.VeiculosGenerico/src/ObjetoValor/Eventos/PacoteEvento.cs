/*
 * Carries one user event packet: its code, its TipoPacoteEventoUsuario type, an alarm code and a
 * payload held as a string.
 */
using Dominio.VeiculosGenerico.Enumeradores;

namespace Dominio.VeiculosGenerico.ObjetoValor.Eventos
{
    public class PacoteEvento
    {
        public int Codigo { get; set; }
        public TipoPacoteEventoUsuario Tipo { get; set; }
        public string Objeto { get; set; }
        public int CodigoAlarme { get; set; }
    }
}
