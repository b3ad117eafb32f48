/*
 * Adds date and time strings and type names to a demand photo shown in a gallery.
 */
using Contexto.DemandaTarefa.Entidades;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class GaleriaFotoDemanda : DemandaApontamentoFoto
    {
        public string DataFoto 
        {
            get
            {
                // Data is formatted directly, so it is a non-nullable DateTime and there is no
                // placeholder case.
                return Data.ToString("dd/MM/yyyy"); 
            }
        }

        public string HoraFoto
        {
            get
            {
                return Data.ToString("HH:mm"); 
            }
        }
        public string Tipo { get; set; }
        public string SubTipo { get; set; }

    }
}
