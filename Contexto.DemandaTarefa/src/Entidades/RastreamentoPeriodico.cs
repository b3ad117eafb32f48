using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;

namespace Contexto.DemandaTarefa.Entidades
{
    /// <summary>
    /// Periodic position report of a vehicle, linked to its Veiculo and to the device links that
    /// point at it.
    /// </summary>
    public class RastreamentoPeriodico
    {
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public int Codigo{ get; set; }
        public int CodigoDispositivo { get; set; }
        public int CodigoVeiculo { get; set; }
        public DateTime? DataHora { get; set; }
        public DateTime? DataHoraInsercao { get; set; }
        public int? Direcao { get; set; }
        public string Endereco { get; set; }
        public int? Horimetro { get; set; }
        /// <summary>
        /// Coordinates are stored as integers, not degrees.
        /// </summary>
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public string Parado { get; set; }
        public int? SinalCelular { get; set; }
        public int? SinalGPS { get; set; }
        public string Tipo { get; set; }
        public string UF { get; set; }
        public virtual Veiculo Veiculo { get; set; }
        public virtual ICollection<VeiculoDispositivoPeriodico> VeiculoDispositivoPeriodico { get; set; }
        public int? Velocidade { get; set; }

        
        /// <summary>
        /// Not mapped: the odometer is persisted only through Hodometro1 and Hodometro2, and this
        /// property reads and writes them.
        /// </summary>
        [NotMapped]
        public double? Hodometro
        {
            // Null only when both halves are null; a single missing half counts as zero.
            get {
                try {
                    if (!Hodometro1.HasValue && !Hodometro2.HasValue)
                        return null;

                    // The whole part and the first three digits of the fraction are joined with a
                    // point and parsed under the invariant culture, so 1234 and 56 become
                    // 1234.056; any parse failure yields null.
                    return Convert.ToDouble((Hodometro1.HasValue ? Hodometro1.Value : 0).ToString(CultureInfo.InvariantCulture) + "." + (Hodometro2.HasValue ? Hodometro2.Value : 0).ToString(CultureInfo.InvariantCulture).PadLeft(3, '0').Substring(0, 3), CultureInfo.InvariantCulture);
                }
                catch{
                    return null;
                }
            } 
            set {
                try{
                
                    if(!value.HasValue)
                    {
                        Hodometro1 = null;
                        Hodometro2 = null;
                    }
                    else
                    {
                        var hodometro = value.Value.ToString(CultureInfo.InvariantCulture).Replace('.', ',');
                        // The integer part is the text before the comma, or the whole string when
                        // there is none; the value is printed under the invariant culture with its
                        // decimal point turned into a comma.
                        Hodometro1 = Convert.ToInt32(hodometro.Contains(",") ? hodometro.Substring(0, hodometro.IndexOf(',')) : hodometro);
                        // The fraction is right-padded to three digits, so 1234,5 stores
                        // Hodometro2 as 500; longer fractions keep only their first three digits.
                        Hodometro2 = Convert.ToInt32(hodometro.Contains(",") ? hodometro.Substring(hodometro.IndexOf(',') + 1).PadRight(3, '0').Substring(0, 3) : 0.ToString() );
                    }

                }
                catch{
                    Hodometro1 = null;
                    Hodometro2 = null;
                }
            }
        }

        /// <summary>
        /// Integer part of the odometer reading.
        /// </summary>
        public int? Hodometro1 { get; set; }

        /// <summary>
        /// Fractional part, read back as its first three digits only.
        /// </summary>
        public int? Hodometro2 { get; set; }
    }
}
