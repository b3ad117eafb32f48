namespace Contexto.EditorLinhas.Entidades
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// This class is marked for binary serialization. Binary serialization of an instance succeeds
    /// only if the referenced navigation types are serializable as well.
    /// </summary>
    [Serializable()]
    public class AlarmeEvento
    {
        public int Codigo { get; set; }
        public Nullable<int> CodigoAlarme { get; set; }
        public int CodigoEvento { get; set; }
        /// <summary>
        /// Alarme is a nullable int, not the related entity. The navigation to the alarm is
        /// ObjetoAlarme.
        /// </summary>
        public Nullable<int> Alarme { get; set; }
        public string Observacao { get; set; }
        public int CodigoTipoUsuario { get; set; }
        public string DescricaoUsuario { get; set; }
        public string Alertar { get; set; }
        public string AtivarTelemetria { get; set; }
        public string NotificarRastGeral { get; set; }
        public string NotificarRastSetores { get; set; }

        public virtual Alarme ObjetoAlarme { get; set; }
        public virtual DispositivosEventos DispositivosEventos { get; set; }
        public virtual System.Collections.Generic.ICollection<VeiculoAlarme> VeiculosAlarmes { get; set; }
    }
}
