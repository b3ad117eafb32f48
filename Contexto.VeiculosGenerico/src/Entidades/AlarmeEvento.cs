/*
 * Link row between an alarm and a device event. It carries string-valued flags and a collection of
 * vehicle alarms that refer back to it.
 */
using System.Collections.Generic;

namespace Contexto.VeiculosGenerico.Entidades
{
    public class AlarmeEvento
    {
        public virtual Alarme ObjetoAlarme { get; set; }

        public virtual DispositivosEventos DispositivosEventos { get; set; }

        public int Codigo { get; set; }
        public int? CodigoAlarme { get; set; }
        public int CodigoEvento { get; set; }
        /// <summary>
        /// The navigation to the alarm is named ObjetoAlarme because this int property already uses
        /// the name Alarme, and a class cannot have two members with the same name.
        /// </summary>
        public int? Alarme { get; set; }
        public string Observacao { get; set; }
        public int CodigoTipoUsuario { get; set; }
        public string DescricaoUsuario { get; set; }
        public string Alertar { get; set; }
        public string Ringar { get; set; }
        public string AtivarTelemetria { get; set; }

        public string NotificarRastGeral { get; set; }
        public string NotificarRastSetores { get; set; }

        public virtual ICollection<VeiculoAlarme> VeiculosAlarmes { get; set; }       
    }
}
