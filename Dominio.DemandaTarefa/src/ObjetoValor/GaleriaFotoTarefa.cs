/*
 * Adds photo date and time strings to a task photo for a gallery, with the task's sector and start
 * and end values held as preformatted text.
 */
using Contexto.DemandaTarefa.Entidades;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class GaleriaFotoTarefa : TarefaApontamentoFoto
    {
        public string DataFoto
        {
            get
            {
                return Data.ToString("dd/MM/yyyy");
            }
        }

        public string HoraFoto
        {
            get
            {
                // Uses the 24-hour clock: a photo taken at 9:05 PM shows "21:05".
                return Data.ToString("HH:mm");
            }
        }

        public string Setor { get; set; }
        public string DataInicioTarefa { get; set; }
        public string HoraInicioTarefa { get; set; }
        public string DataFimTarefa { get; set; }
        public string HoraFimTarefa { get; set; }
    }
}
