using System;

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
        public double? Hodometro
        {
            get
            {
                try
                {
                    // Joins Hodometro1 and Hodometro2 around a comma and parses with the current
                    // culture, so the comma only acts as the decimal separator under a
                    // comma-decimal culture. Hodometro2 is padded and cut to three digits: 5 gives
                    // ",005", 12345 gives ",123".
                    return Hodometro1 == null && Hodometro2 == null ? default(double?) : Convert.ToDouble((Hodometro1 == null ? 0 : Hodometro1.Value).ToString() + "," + (Hodometro2 == null ? 0 : Hodometro2.Value).ToString().PadLeft(3, '0').Substring(0, 3));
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

                    // Splitting on ',' also depends on the current culture. 12,5 gives Hodometro1
                    // 12 and "5" padded to "500", so Hodometro2 is 500.
                    var val = value.Value.ToString();

                    Hodometro1 = Convert.ToInt32(val.Contains(",") ? val.Substring(0, val.IndexOf(',')) : val);
                    // With no comma in the text, the fractional part is zero.
                    Hodometro2 = Convert.ToInt32(val.Contains(",") ? val.Substring(val.IndexOf(',') + 1).PadRight(3, '0') : 0.ToString());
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
