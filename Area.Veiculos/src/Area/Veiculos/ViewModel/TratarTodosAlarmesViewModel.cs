/*
 * Carries a request to handle many alarms at once: their codes, the origin rule, an edit flag and
 * the connection id.
 */
using System.Collections.Generic;

namespace Area.Veiculos.ViewModel
{
    public class TratarTodosAlarmesViewModel
    {
        public string RegraOrigem { get; set; }
        public List<int> CodigosAlarmes { get; set; }
        public bool EditarAlarme { get; set; }
        public string ConnectionId { get; set; }
    }
}
