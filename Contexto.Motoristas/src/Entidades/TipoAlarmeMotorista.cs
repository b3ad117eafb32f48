using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Motoristas.Entidades
{
    /// <summary>
    /// Alarm event type a company may allow to open driver summons. The key is CodigoAlarmeEvento.
    /// </summary>
    [Serializable]
    public class TipoAlarmeMotorista
    {
        public int CodigoAlarmeEvento { get; set; }

        public string Descricao { get; set; }

        public string PermitirConvocacao { get; set; }

        public int CodigoEmpresa { get; set; }

        public int CodigoOperacao { get; set; }

        public string Apagado { get; set; }

        /// <summary>
        /// Alarm pattern (ALARMES) of the event, filled by the alarm type query.
        /// </summary>
        [NotMapped]
        public int CodigoAlarme { get; set; }

        [NotMapped]
        public string PadraoAlarme { get; set; }

        public virtual Operacoes Operacoes { get; set; }
    }
}
