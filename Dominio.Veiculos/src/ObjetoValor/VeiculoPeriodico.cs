using System;
using System.Globalization;

namespace Dominio.Veiculos.ObjetoValor
{
    public class VeiculoPeriodico
    {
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
        public double? Hodometro
        {
            get
            {
                try
                {
                    // Joins Hodometro1 and Hodometro2 around a comma and parses it with a comma as
                    // decimal separator, whatever the current culture. Hodometro2 is padded and
                    // cut to three digits: 5 gives ",005", 12345 gives ",123".
                    return Hodometro1 == null && Hodometro2 == null ? default(double?) : Convert.ToDouble((Hodometro1 == null ? 0 : Hodometro1.Value).ToString() + "," + (Hodometro2 == null ? 0 : Hodometro2.Value).ToString().PadLeft(3, '0').Substring(0, 3), FormatoHodometro);
                }
                catch
                {
                    // Any parse failure yields null rather than throwing.
                    return default(double?);
                }
            }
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

                    // The text is written with a comma as decimal separator. 12,5 gives Hodometro1
                    // 12 and "5" padded to "500", so Hodometro2 is 500; a longer fraction keeps
                    // only its first three digits.
                    var val = value.Value.ToString(FormatoHodometro);

                    Hodometro1 = Convert.ToInt32(val.Contains(",") ? val.Substring(0, val.IndexOf(',')) : val);
                    // With no comma in the text, the fractional part is zero.
                    Hodometro2 = Convert.ToInt32(val.Contains(",") ? val.Substring(val.IndexOf(',') + 1).PadRight(3, '0').Substring(0, 3) : 0.ToString());
                }
                catch
                {
                    // On failure both parts are cleared together, so the getter then returns null.
                    this.Hodometro1 = null;
                    this.Hodometro2 = null;
                }
            }
        }
        public int? Hodometro1 { get; set; }
        public int? Hodometro2 { get; set; }
        public string StatusIgnicao { get; set; }
        public string Conectado { get; set; }
    }
}
