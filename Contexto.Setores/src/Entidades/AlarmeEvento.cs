using System;
using System.Collections.Generic;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Evento de dispositivo vinculado a um alarme (ALARMES_EVENTOS).
    /// </summary>
    [Serializable]
    public class AlarmeEvento
    {
        public int Codigo { get; set; }
        /// <summary>
        /// CodigoAlarme and Alarme are both nullable ints, and nothing here ties one to the other.
        /// </summary>
        public int? CodigoAlarme { get; set; }
        public int CodigoEvento { get; set; }
        public int? Alarme { get; set; }
        public string Observacao { get; set; }
        public int CodigoTipoUsuario { get; set; }
        public string DescricaoUsuario { get; set; }
        /// <summary>
        /// Alertar, AtivarTelemetria and the two Notificar fields are string flags, not bools.
        /// </summary>
        public string Alertar { get; set; }
        public string AtivarTelemetria { get; set; }
        public string NotificarRastGeral { get; set; }
        public string NotificarRastSetores { get; set; }

        public virtual DispositivosEventos DispositivosEventos { get; set; }
        public virtual ICollection<VeiculoAlarme> VeiculosAlarmes { get; set; }
    }
}
