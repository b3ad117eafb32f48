/*
 * Serializable alarm record for a vehicle, carrying a driver name, status, description and type
 * identifier, with the same parameter and dynamic-information collection types that VeiculoAlarme
 * uses.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Contexto.EditorLinhas.Entidades
{
    [Serializable]
    public class VeiculoATelemetriaMotorista
    {
        #region [ Propriedades ]
        public int CodigoAlarme { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Non-nullable here, whereas VeiculoAlarme.DataHoraAlarme is nullable; an unset value
        /// reads as DateTime.MinValue.
        /// </summary>
        public DateTime DataHoraAlarme { get; set; }
        public int CodigoVeiculo { get; set; }
        public string DescricaoAlarme { get; set; }
        public string IdentificadorTipo { get; set; }
        public string Motorista{ get; set; }
        public int CodigoOperacoes { get; set; }
        #endregion
        #region [ Relacionamentos ]
        public virtual ICollection<VeiculoAlarmeParametro> Parametros { get; set; }
        public virtual ICollection<VeiculoAlarmeInfDin> InformacoesDinamicas { get; set; }
        #endregion
    }
}
