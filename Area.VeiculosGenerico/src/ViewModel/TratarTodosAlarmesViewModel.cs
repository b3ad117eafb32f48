using System;
using System.Collections.Generic;
using System.Web;
using Area.Comum.Enumeradores;
using InfraEstrutura;
using Resources;
using Area.Comum.Resources;

namespace Area.VeiculosGenerico.ViewModel
{
    /// <summary>
    /// Request to handle a list of alarms at once, optionally coming from a rule.
    /// </summary>
    public class TratarTodosAlarmesViewModel
    {
        /// <summary>
        /// Nome da Regra caso o método esteja sendo usado na convocação
        /// </summary>
        public string RegraOrigem { get; set; }

        /// <summary>
        /// Códigos dos alarmes
        /// </summary>
        public List<int> CodigosAlarmes { get; set; }

        /// <summary>
        /// Flag para indicar se deve permitir edição do alarme
        /// </summary>
        public bool EditarAlarme { get; set; }

        /// <summary>
        /// Guid da conexão com o SignalR
        /// </summary>
        public string ConnectionId { get; set; }
    }
}
