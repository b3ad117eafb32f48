/*
 * Describes an event that a device type can report, with its address, position, description and
 * identifiers, and the alarms tied to it. Every flag, including the display flags for each view,
 * is stored as a string rather than a bool.
 */
using System;
using System.Collections.Generic;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class DispositivosEventos
    {
        /// <summary>
        /// Starts AlarmesEventos as an empty list, so code that builds a new instance can add
        /// alarms without a null check. The public setter still allows the list to be replaced or
        /// set to null.
        /// </summary>
        public DispositivosEventos()
        {
            AlarmesEventos = new List<AlarmeEvento>();
        }

        public int Codigo { get; set; }

        public int CodigoTipoDispositivo { get; set; }

        public int Endereco { get; set; }

        public string Descricao { get; set; }

        public int Posicao { get; set; }

        public string DispararAlarme { get; set; }

        public string Apagado { get; set; }

        public string Inativo { get; set; }

        public string Identificador { get; set; }

        public string EventoConcatenado { get; set; }
        public string VisivelPlanoViagemEventos { get; set; }
        public string VisivelPlanoViagemPC { get; set; }
        public string VisivelPlanoViagemRTS { get; set; }
        public string VisivelPlanoViagemCES { get; set; }
        public string InstanciaExecucao { get; set; }
        public string TipoEvento { get; set; }
        public string MostrarVelocidadeAlarme { get; set; }

        public virtual ICollection<AlarmeEvento> AlarmesEventos { get; set; }
    }
}
