/*
 * Serializable repository table row for a vehicle and session, with an optional time, position and
 * macro tree code. The odometer is stored as two integer parts, which the unmapped Hodometro
 * property joins into one double and splits back.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class TabelaRepositorio
    {
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }

        public string Sessao { get; set; }
        public Nullable<DateTime> DataHora { get; set; }
        public Nullable<int> Latitude { get; set; }
        public Nullable<int> Longitude { get; set; }
        public Nullable<int> CodigoMacroArvore { get; set; }

        /// <summary>
        /// Conversion independent of the thread culture: Hodometro1 = 10 and Hodometro2
        /// = 7 read as 10.007.
        /// </summary>
        [NotMapped]
        public double? Hodometro
        {
            get
            {
                try
                {
                    // The result is null only when both parts are null. A single missing part
                    // counts as 0, so Hodometro2 = 7 alone reads 0.007.
                    if (this.Hodometro1 == null && this.Hodometro2 == null)
                        return null;

                    // Hodometro2 is left-padded to three digits and then cut to its first three,
                    // so a value of 1234 is read as 123.
                    return
                        Convert.ToDouble($"{this.Hodometro1.GetValueOrDefault().ToString(CultureInfo.InvariantCulture)}.{this.Hodometro2.GetValueOrDefault().ToString(CultureInfo.InvariantCulture).PadLeft(3, '0').Substring(0, 3)}", CultureInfo.InvariantCulture);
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
                        this.Hodometro1 = null;
                        this.Hodometro2 = null;
                    }
                    else
                    {
                        // The invariant form always uses '.', which is swapped for ',' and used as
                        // the split point: 12.3456 becomes "12,3456".
                        var hodometro = value.Value.ToString(CultureInfo.InvariantCulture).Replace('.', ',');

                        this.Hodometro1 = Convert.ToInt32(hodometro.Contains(",") ? hodometro.Substring(0, hodometro.IndexOf(',')) : hodometro);
                        // The fraction is right-padded and truncated to three digits, not rounded.
                        // So 12.3456 stores 12 and 345, and a whole number 12 stores 12 and 0.
                        this.Hodometro2 = Convert.ToInt32(hodometro.Contains(",") ? hodometro.Substring(hodometro.IndexOf(',') + 1).PadRight(3, '0').Substring(0, 3) : 0.ToString());
                    }
                }
                catch
                {
                    // Any conversion failure clears both parts, for example an exponent form such
                    // as 1E+20 that Convert.ToInt32 rejects.
                    this.Hodometro1 = null;
                    this.Hodometro2 = null;
                }
            }
        }

        public Nullable<int> Horimetro { get; set; }
        public Nullable<int> Hodometro1 { get; set; }
        public Nullable<int> Hodometro2 { get; set; }
    }
}
