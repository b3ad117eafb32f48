using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Linq;

namespace Contexto.VeiculosGenerico.Entidades
{
    /// <summary>
    /// Vehicle record stored per session. Its odometer uses the same split encoding as
    /// RastreamentoPeriodico.
    /// </summary>
    [Serializable]
    public class TabelaRepositorio
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoVeiculo { get; set; }
        public String Sessao { get; set; }
        public DateTime? DataHora { get; set; }
        public Int32? Latitude { get; set; }
        public Int32? Longitude { get; set; }
        public Int32? Horimetro { get; set; }
        public String IdFuncao { get; set; }

        /// <summary>
        /// Reads the parts as "whole.fraction" padded and cut to three digits, under the invariant
        /// culture. Both parts null gives null, and any parse error gives null.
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
                        // 12.75 becomes "12,75", stored as 12 and 750; longer fractions keep their
                        // first three digits. A value with no comma stores a fraction of 0. Any
                        // failure clears both parts.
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
    }
}
