/*
 * Links an alarm to an event as a serializable record. It carries per-link user text and several
 * string flags, and reaches its alarm, device event and vehicle-alarm rows through virtual
 * navigation properties.
 */
namespace Contexto.CadastroFormas.Entidades
{
    using System;
    using System.Collections.Generic;

    [Serializable()]
    public class AlarmeEvento
    {
        public int Codigo { get; set; }
        public Nullable<int> CodigoAlarme { get; set; }
        public int CodigoEvento { get; set; }
        public Nullable<int> Alarme { get; set; }
        public string Observacao { get; set; }
        public int CodigoTipoUsuario { get; set; }
        public string DescricaoUsuario { get; set; }
        /// <summary>
        /// These four switches are strings, not booleans, so callers must compare them against the
        /// stored flag text.
        /// </summary>
        public string Alertar { get; set; }
        public string AtivarTelemetria { get; set; }
        public string NotificarRastGeral { get; set; }
        public string NotificarRastSetores { get; set; }

        // Relacionamentos

        public virtual Alarme ObjetoAlarme { get; set; }
        public virtual DispositivosEventos DispositivosEventos { get; set; }
        public virtual System.Collections.Generic.ICollection<VeiculoAlarme> VeiculosAlarmes { get; set; }
    }
}
