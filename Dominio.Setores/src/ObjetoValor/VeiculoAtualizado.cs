using System;
using System.Globalization;

namespace Dominio.Setores.ObjetoValor
{
    /// <summary>
    /// Latest device reading for a vehicle: position, speed, odometer, hour meter and ignition.
    /// </summary>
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
        public int? Hodometro1 { get; set; }
        public int? Hodometro2 { get; set; }

        private static readonly NumberFormatInfo FormatoHodometro = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." };

        /// <summary>
        /// Joins Hodometro1 and Hodometro2 as "int,fff" and parses it with a comma as decimal
        /// separator, so 1234 and 5 give "1234,005", that is
        /// 1234.005. A missing half counts as 0. Null only when both halves are null or the parse
        /// fails.
        /// </summary>
        public double? Hodometro
        {
            get
            {
                try
                {
                    if (Hodometro1 == null && Hodometro2 == null) return null;
                    // PadLeft then Substring keeps at most three digits: 5 becomes "005", and
                    // 12345 is cut to "123".
                    return Convert.ToDouble(Hodometro1.GetValueOrDefault() + "," + Hodometro2.GetValueOrDefault().ToString().PadLeft(3,'0').Substring(0,3), FormatoHodometro);
                }
                catch
                {
                    return null;
                }
            }
            // Splits the value's text, written with a comma as decimal separator, at the comma.
            // With 1234.5 this gives Hodometro1 = 1234 and "5" padded to "500"; a longer fraction
            // keeps only its first three digits.
            set
            {
                try
                {
                    if (value == null)
                    {
                        Hodometro1 = null;
                        Hodometro2 = null;
                        return;
                    }
                    var stringHodometro = value.Value.ToString(FormatoHodometro);
                    Hodometro1 = Convert.ToInt32(stringHodometro.Contains(",") ? stringHodometro.Substring(0, stringHodometro.IndexOf(',')) : stringHodometro);
                    Hodometro2 = Convert.ToInt32(
                        stringHodometro.Contains(",")
                            ? stringHodometro.Substring(stringHodometro.IndexOf(',') + 1).PadRight(3, '0').Substring(0, 3)
                            : 0.ToString());
                }
                catch
                {
                    Hodometro1 = null;
                    Hodometro2 = null;
                }
            }
        }
        public int? Horimetro { get; set; }
        public string StatusIgnicao { get; set; }
        public string Conectado { get; set; }
    }
}
