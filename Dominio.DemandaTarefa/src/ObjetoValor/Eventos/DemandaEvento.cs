/*
 * Event payload pairing a demanda's code with the code of its bairro.
 */
namespace Dominio.DemandaTarefa.ObjetoValor.Eventos
{
    public class DemandaEvento
    {

        
        public int CodigoDemanda { get; set; }

        public int CodigoBairro { get; set; }

    }
}
