using System;
using System.Collections.Generic;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class TipoAlarmeMotorista
    {
        /// <summary>
        /// No Codigo field. The collection named ListaTiposAlarmesMotoristas holds
        /// VinculoConvocacaoAlarme rows, not this type.
        /// </summary>
        public int CodigoAlarmeEvento { get; set; }
        public string Descricao { get; set; }
        public string PermitirConvocacao { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoOperacao { get; set; }
        public string Apagado { get; set; }

        public virtual ICollection<VinculoConvocacaoAlarme> ListaTiposAlarmesMotoristas { get; set; }
    }
}
