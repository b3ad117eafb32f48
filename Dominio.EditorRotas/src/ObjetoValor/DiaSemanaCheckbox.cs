using System;

namespace Dominio.EditorRotas.ObjetoValor
{
    /// <summary>
    /// State of one weekday checkbox, using DayOfWeek so Sunday is 0 and Saturday is 6.
    /// </summary>
    public class DiaSemanaCheckbox
    {
        /// <summary>
        /// De 0 a 6, onde 0 é domingo e 6 é sábado.
        /// </summary>
        public DayOfWeek DiaSemana  { get; set; }

        /// <summary>
        /// Indica se o CheckBox é exibido ou não.
        /// </summary>
        public bool Habilitado { get; set; }

        /// <summary>
        /// Indica se o CheckBox esta Marcado ou não.
        /// </summary>
        public bool Selecionado { get; set; }
    }
}
