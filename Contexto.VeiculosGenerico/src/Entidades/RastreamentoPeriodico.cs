using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Linq;

namespace Contexto.VeiculosGenerico.Entidades
{
    /// <summary>
    /// Latest periodic position of a vehicle from a device. The odometer is stored split across
    /// Hodometro1 and Hodometro2.
    /// </summary>
    [Serializable]
    public class RastreamentoPeriodico
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoVeiculo { get; set; }
        public Int32 CodigoDispositivo { get; set; }
        public DateTime? DataHora { get; set; }
        public Int32? Longitude { get; set; }
        public Int32? Latitude { get; set; }
        public Int32? Velocidade { get; set; }
        public Int32? SinalCelular { get; set; }
        public Int32? SinalGPS { get; set; }
        public DateTime? DataHoraInsercao { get; set; }
        public string Parado { get; set; }
        public Int32? Direcao { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        /// <summary>
        /// Joins the whole part and three fractional digits with a point and parses it under the
        /// invariant culture. Example: 1234 and 5 give "1234.005", which
        /// reads as 1234.005. Any parse failure returns null; it returns null only when both parts
        /// are null.
        /// </summary>
        [NotMapped]
        public Double? Hodometro
        {
            get
            {
                try { return (Hodometro1 == null && Hodometro2 == null) ? (Double?)null : Convert.ToDouble((Hodometro1 ?? 0) + "." + (Hodometro2 ?? 0).ToString().PadLeft(3, '0').Substring(0, 3), CultureInfo.InvariantCulture); }
                catch { return null; }
            }
            set
            {
                try
                {
                    if (value == null)
                    {
                        Hodometro1 = null;
                        Hodometro2 = null;
                    }
                    else
                    {
                        // Splits the invariant text, its point turned into a comma, at the comma.
                        // The fraction is right-padded to at least three digits, so 1234.5 stores
                        // 1234 and 500. Longer fractions are cut to their first three digits
                        // before storing.
                        var hodometro = value.Value.ToString(CultureInfo.InvariantCulture).Replace('.', ',');
                        Hodometro1 = Convert.ToInt32(hodometro.Contains(",") ? hodometro.Substring(0, hodometro.IndexOf(',')) : hodometro);
                        Hodometro2 = Convert.ToInt32(hodometro.Contains(",") ? hodometro.Substring(hodometro.IndexOf(',') + 1).PadRight(3, '0').Substring(0, 3) : (0).ToString());
                    }
                }
                catch
                {
                    Hodometro1 = null;
                    Hodometro2 = null;
                }
            }
        }
        public Int32? Hodometro1 { get; set; }
        public Int32? Hodometro2 { get; set; }
        public Int32? Horimetro { get; set; }
        public string Tipo { get; set; }

        public virtual Veiculo Veiculo { get; set; }
        public virtual Dispositivos Dispositivo { get; set; }
        public virtual ICollection<VeiculoDispositivoPeriodico> VeiculoDispositivoPeriodico { get; set; }
    }
}
