/*
 * Holds the latest periodic reading of a vehicle: device and vehicle codes, time, integer
 * coordinates, speed, hour meter, odometer, ignition and connection text. Nullable fields may be
 * absent from a reading. The odometer is stored as two integers and exposed as one double through
 * Hodometro, which converts in both directions through one fixed number format.
 */
#region Usings

using System;
using System.Globalization;

#endregion

namespace Dominio.SetoresShape.ObjetoValor
{
    public class VeiculoPeriodico
    {
        #region Propriedades

        public int CodigoVeiculoDispositivo { get; set; }
        public int CodigoVeiculo { get; set; }
        public DateTime? DataHora { get; set; }
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public string Parado { get; set; }
        public int? Velocidade { get; set; }
        public int CodigoDispositivo { get; set; }
        public int Codigo { get; set; }
        public int? Horimetro { get; set; }
        private static readonly NumberFormatInfo FormatoHodometro = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." };
        /// <summary>
        /// The odometer is split into an integer part (Hodometro1) and three decimal digits
        /// (Hodometro2). Both parts use a comma as decimal separator whatever the current culture;
        /// any conversion failure yields null.
        /// </summary>
        public double? Hodometro
        {
            get
            {
                try
                {
                    // Null only when both parts are null; a single missing part counts as zero.
                    if (!Hodometro1.HasValue && !Hodometro2.HasValue)
                        return null;

                    // The fraction is left-padded to three digits and cut to three. Hodometro1 =
                    // 1234 with Hodometro2 = 5 reads as 1234.005, while a Hodometro2 of 1234 keeps
                    // only 123.
                    return Convert.ToDouble(
                    (Hodometro1.HasValue ? Hodometro1.Value : 0).ToString() +
                    "," +
                    (Hodometro2.HasValue ? Hodometro2.Value : 0).ToString().PadLeft(3, '0').Substring(0, 3), FormatoHodometro);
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
                        return;
                    }

                    // 12.5 formats as 12,5, giving Hodometro1 = 12 and Hodometro2 = 500 after
                    // right-padding. Digits past the third decimal are truncated, not rounded. A
                    // whole part beyond Int32 throws and clears both parts.
                    var ho = value.Value.ToString(FormatoHodometro);
                    Hodometro1 = Convert.ToInt32(ho.Contains(",") ? ho.Substring(0, ho.IndexOf(',')) : ho);
                    Hodometro2 = Convert.ToInt32(ho.Contains(",") ? ho.Substring(ho.IndexOf(',') + 1).PadRight(3, '0').Substring(0, 3) : 0.ToString());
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
        public string Ignicao {get; set; }
        public string Conectado { get; set; }

        #endregion
    }
}
