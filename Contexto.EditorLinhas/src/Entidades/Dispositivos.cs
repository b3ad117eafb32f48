namespace Contexto.EditorLinhas.Entidades
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// All three collections are virtual, so on an EF proxy they load on first access. That access
    /// needs the originating context to still be open.
    /// </summary>
    [Serializable()]
    public class Dispositivos
    {
        public int Codigo { get; set; }
        public string NumeroSerie { get; set; }
        public string Apagado { get; set; }
        public string StatusIgnicao { get; set; }
        public int CodigoTipoDispositivo { get; set; }
        public string Conectado { get; set; }

        public virtual System.Collections.Generic.ICollection<VeiculoDispositivo> VeiculoDispositivo { get; set; }
        public virtual System.Collections.Generic.ICollection<RastreamentoPeriodico> RastreamentoPeriodico { get; set; }
        public virtual System.Collections.Generic.ICollection<DispositivoStatusSensores> StatusSensores { get; set; }
    }
}
