/*
 * Carries the inputs for alarm justifications: alarm codes, origin rule, connection id, both
 * sector codes, vehicle code and DataCumprimento, with flags for editing and Pacman alarms.
 */
using System.Collections.Generic;

namespace Area.Setores.ViewModel
{
    public class ParametrosJustificativasViewModel
    {
        public string RegraOrigem { get; set; }

        public List<int> CodigosAlarmes { get; set; }

        public bool EditarAlarme { get; set; }

        public string ConnectionId { get; set; }

        public bool AlarmePacman { get; set; }

        /// <summary>
        /// This code is nullable, unlike CodigoSetor, so it may be absent.
        /// </summary>
        public int? CodigoSetorCumprimento { get; set; }

        public int CodigoSetor { get; set; }

        public System.DateTime DataCumprimento { get; set; }

        public int CodigoVeiculo { get; set; }
    }
}
