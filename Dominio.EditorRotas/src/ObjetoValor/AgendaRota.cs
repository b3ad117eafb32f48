/*
 * Associates a route code with a list of weekday checkboxes; the list stays null until assigned.
 */
namespace Dominio.EditorRotas.ObjetoValor
{
    using System.Collections.Generic;
    public class AgendaRota
    {
        /// <summary>
        /// Construtor vazio.
        /// </summary>
        public AgendaRota()
        {
        }

        public int CodigoRota { get; set; }
        public List<DiaSemanaCheckbox> DiasSemana { get; set; }
    }
}
