/*
 * Holds the latest state of a vehicle-device pair: position, speed, ignition, connection, sensors
 * and an odometer. The odometer is kept as two integer columns, Hodometro1 for the whole part and
 * Hodometro2 for three fractional digits, which Hodometro joins and splits.
 */
using System;
using System.Globalization;
using System.Linq;
using Dominio.ObjetosDeValor;
using Dominio.ObjetosDeValor.Embarcador.GrupoPessoas;
using Dominio.ObjetosDeValor.Embarcador.ConsultaVeiculoGestaoPatio;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    public class VeiculoAtualizado
    {
        public int CodigoVeiculoDispositivo { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoDispositivo { get; set; }
        public DateTime? DataHora { get; set; }
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public string Parado { get; set; }
        public int? Velocidade { get; set; }
        /// <summary>
        /// Uses a comma as the decimal separator for both formatting and parsing, so the split does
        /// not depend on the current culture.
        /// </summary>
        private static readonly NumberFormatInfo FormatoHodometro = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." };
        /// <summary>
        /// Retorna o campo Hodometro(numeric(12,2) para esse objeto, separando ele em duas colunas inteiras Hodometro1 e Hodometro2 para ser convertido no WebService
        /// </summary>
        public double? Hodometro
        {
            get
            {
                try
                {
                    // Hodometro is null only when both parts are null; if just one is set, the
                    // other counts as zero.
                    if (!Hodometro1.HasValue && !Hodometro2.HasValue)
                        return null;
                    // Hodometro2 is padded to three digits and then cut to three, so 1234 and 5
                    // give "1234,005", which is 1234.005; a Hodometro2 of 1234 keeps only "123".
                    return Convert.ToDouble(((Hodometro1.HasValue ? Hodometro1.Value : 0).ToString() + "," + ((Hodometro2.HasValue ? Hodometro2.Value : 0).ToString().PadLeft(3, '0').Substring(0, 3))), FormatoHodometro);
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                try
                {
                    if (!value.HasValue)
                    {
                        Hodometro1 = null;
                        Hodometro2 = null;
                    }
                    else
                    {
                        var valor = value.Value.ToString(FormatoHodometro);
                        // The text before the comma is the whole part; a value beyond Int32, such
                        // as 3000000000, throws, and the catch clears both parts.
                        Hodometro1 = Convert.ToInt32(valor.Contains(",") ? valor.Substring(0, valor.IndexOf(',')) : valor);
                        // Fractions are padded to three digits and truncated, not rounded: 1234.5
                        // gives 500, 1234.56789 gives 567, and a whole number gives 0.
                        Hodometro2 = Convert.ToInt32(valor.Contains(",") ? valor.Substring(valor.IndexOf(',') + 1).PadRight(3, '0').Substring(0, 3) : 0.ToString());
                    }
                }
                catch
                {
                    Hodometro1 = null;
                    Hodometro2 = null;
                }
            }
        }
        public int? Hodometro1 { get; set; }
        public int? Hodometro2 { get; set; }
        public int? Horimetro { get; set; }
        public string StatusIgnicao { get; set; }
        public string Conectado { get; set; }
        public string StatusSensor1 { get; set; }
        public string StatusSensor2 { get; set; }
        public string StatusSensor3 { get; set; }
    }
}
