/*
 * Builds a "POS" request for one vehicle. Setters store the date, coordinates and speed, and the
 * getters render them as text fields, with NULL for missing values.
 */
using System;
using InfraEstrutura;

namespace Dominio.Operacao.ObjetoValor.Cortex
{
    public class POS : IPOSINF
    {
        private string _identificadorveiculo;
        private DateTime? _datahora;
        private double? _latitude;
        private int? _longitude;
        private int? _velocidade;

        public string IDENTIFICADORVEICULO { get { return this._identificadorveiculo; } set { this._identificadorveiculo = value; } }
        public DateTime? DATAHORA { set { this._datahora = value; } }
        /// <summary>
        /// Coordinates arrive as integers scaled by 1,000,000, and CAMPO1 and CAMPO2 divide them
        /// back.
        /// </summary>
        public int? LATITUDE { set { this._latitude = value; } }
        public int? LONGITUDE { set { this._longitude = value; } }
        public int? VELOCIDADE { set { this._velocidade = value; } }

        public string DDATA { get { return (this._datahora.HasValue ? "D" + (this._datahora.Value).ToString("yyyyMMddHHmmss") : "NULL"); } }
        public string CAMPO1
        {
            get
            {
                try
                {
                    // For example, 123456789 becomes 123.456789. The division result is formatted
                    // with the current culture, and Replace turns a comma decimal separator into a
                    // point. Any conversion exception yields NULL.
                    return (this._latitude.HasValue ? (Convert.ToDouble(this._latitude.Value) / 1000000).ToString().Replace(',', '.') : "NULL");
                }
                catch (Exception)
                {
                    return "NULL";
                }
            }
        }
        public String CAMPO2
        {
            get
            {
                try
                {
                    return (this._longitude.HasValue ? (Convert.ToDouble(this._longitude.Value) / 1000000).ToString().Replace(',', '.') : "NULL");
                }
                catch (Exception)
                {
                    return "NULL";
                }
            }
        }
        /// <summary>
        /// Speed is written as a plain integer, with no scaling.
        /// </summary>
        public string CAMPO3 { get { return (this._velocidade.HasValue ? this._velocidade.Value.ToString() : "NULL"); } }
        public string SOLICITACAO { get { return "POS"; } }
    }
}
