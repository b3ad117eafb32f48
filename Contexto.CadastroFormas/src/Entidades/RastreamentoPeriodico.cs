/*
 * Holds one tracking sample of a vehicle and device with position, speed, signals and address
 * text, plus an odometer stored in two integer columns. The unmapped Hodometro property converts
 * between those columns and a double. Reading joins them as a whole part and thousandths, and
 * writing splits the invariant-culture text at its decimal point. A conversion failure gives null
 * instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.CadastroFormas.Entidades
{
    /// <summary>
    /// Latest periodic tracking sample for a vehicle and device, with an address resolved into text
    /// fields.
    /// </summary>
    [Serializable]
    public class RastreamentoPeriodico
    {
        public int Codigo { get; set; }

        public int CodigoVeiculo { get; set; }

        public int CodigoDispositivo { get; set; }     

        public DateTime? DataHora { get; set; }

        public int? Longitude { get; set; }

        public int? Latitude { get; set; }

        public int? Velocidade { get; set; }

        public int? SinalCelular { get; set; }

        public int? SinalGPS { get; set; }

        public DateTime? DataHoraInsercao { get; set; }

        public string Parado { get; set; }

        public int? Direcao { get; set; }

        public string Endereco { get; set; }

        public string Bairro { get; set; }

        public string Cidade { get; set; }

        public string UF { get; set; }

        /// <summary>
        /// Same two-column odometer encoding as LinhaTerminal.Hodometro. For example, 500 and 7
        /// read as 500.007, and the conversions do not depend on the current culture.
        /// </summary>
        [NotMapped]
        public double? Hodometro
        {
            get
            {
                try
                {
                    // Null only when both columns are null. If just one is null it counts as 0, so
                    // 500 and null read as 500.0.
                    if (Hodometro1 == null && Hodometro2 == null)
                        return null;

                    // PadLeft and Substring(0, 3) keep exactly three digits, so 7 becomes "007"
                    // but 1234 contributes only "123". A negative Hodometro2 such as -5 pads to
                    // "0-5", which fails to parse, so null is returned.
                    string hodometroConcatenado = (Hodometro1 == null ? 0 : (int)Hodometro1).ToString(CultureInfo.InvariantCulture)
                            + "." + (Hodometro2 == null ? 0 : (int)Hodometro2).ToString(CultureInfo.InvariantCulture).PadLeft(3, '0').Substring(0, 3);

                    return Convert.ToDouble(hodometroConcatenado, CultureInfo.InvariantCulture);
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
                    if (value == null)
                    {
                        Hodometro1 = null;
                        Hodometro2 = null;
                    }
                    else
                    {
                        // For example, 500.25 becomes "500,25". A large value formats in exponent
                        // form such as "1E+16", which has no comma and fails Convert.ToInt32.
                        var s = value.Value.ToString(CultureInfo.InvariantCulture).Replace('.', ',');

                        // With no comma the whole string is the integer part, as for 500, which
                        // formats as "500" and leaves Hodometro2 at 0.
                        Hodometro1 = Convert.ToInt32(s.Contains(",") ? s.Substring(0, s.IndexOf(',')) : s);
                        // A fraction such as "25" is padded to "250" so the getter reads it back
                        // as ,250.
                        Hodometro2 = Convert.ToInt32(s.Contains(",") ? s.Substring(s.IndexOf(',') + 1).PadRight(3, '0').Substring(0, 3) : 0.ToString());
                    }
                }
                catch
                {
                    // Clearing both columns here makes the getter return null afterwards.
                    Hodometro1 = null;
                    Hodometro2 = null;
                }
            }
        }

        public int? Hodometro1 { get; set; }

        public int? Hodometro2 { get; set; }

        public int? Horimetro { get; set; }

        public string Tipo { get; set; }

        public virtual Veiculo Veiculo { get; set; }
        public virtual Dispositivos Dispositivo { get; set; }
        public virtual ICollection<VeiculoDispositivoPeriodico> VeiculoDispositivoPeriodico { get; set; }
    }
}
