/*
 * Event payload pairing a tarefa's code with the code of its bairro.
 */
namespace Dominio.DemandaTarefa.ObjetoValor.Eventos
{
    public class TarefaEvento
    {
        public int CodigoTarefa { get; set; }

        public int CodigoBairro { get; set; }

    }
}
