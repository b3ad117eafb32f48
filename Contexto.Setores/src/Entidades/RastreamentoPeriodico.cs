using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Periodic position of a vehicle as reported by a device. The odometer is persisted as two
    /// integer columns and exposed as a double through the unmapped Hodometro property.
    /// </summary>
    [Serializable]
    public class RastreamentoPeriodico
    {
        #region Propriedades

        public int Codigo { get; set; }

        /// <summary>
        ///     Código do veículo
        /// </summary>
        public int CodigoVeiculo { get; set; }

        /// <summary>
        ///     Código do dispositivo
        /// </summary>
        public int CodigoDispositivo { get; set; }

        /// <summary>
        ///     Data/Hora do rastreamento passada pelo dispositivo
        /// </summary>
        public DateTime? DataHora { get; set; }

        /// <summary>
        ///     Longitude do rastreamento
        /// </summary>
        public int? Longitude { get; set; }

        /// <summary>
        ///     Latitude do rastreamento
        /// </summary>
        public int? Latitude { get; set; }

        /// <summary>
        ///     Velocidade do rastreamento
        /// </summary>
        public int? Velocidade { get; set; }

        /// <summary>
        ///     Força do sinal celular
        /// </summary>
        public int? SinalCelular { get; set; }

        /// <summary>
        ///     Força do sinal de gps
        /// </summary>
        public int? SinalGPS { get; set; }

        /// <summary>
        ///     Data/Hora que o rastreamento foi inserido no banco de dados
        /// </summary>
        public DateTime? DataHoraInsercao { get; set; }

        /// <summary>
        ///     Indica se está em movimento ou parado
        /// </summary>
        public string Parado { get; set; }

        /// <summary>
        ///     Direção do trecho
        /// </summary>
        public int? Direcao { get; set; }

        /// <summary>
        ///     Endereço do rastreamento
        /// </summary>
        public string Endereco { get; set; }

        /// <summary>
        ///     Bairro do trecho
        /// </summary>
        public string Bairro { get; set; }

        /// <summary>
        ///     Cidade do trecho
        /// </summary>
        public string Cidade { get; set; }

        /// <summary>
        ///     Estado do trecho
        /// </summary>
        public string UF { get; set; }

        /// <summary>
        ///     Horímetro do rastreamento
        /// </summary>
        public int? Horimetro { get; set; }

        /// <summary>
        ///     Tipo do trecho
        /// </summary>
        public string Tipo { get; set; }

        /// <summary>
        /// Hodômetro do rastreamento
        /// </summary>
        [NotMapped]
        public double? Hodometro
        {
            // Rebuilds the value as text "integer.fraction" and parses it with the invariant
            // culture, independent of the thread culture.
            // Example: Hodometro1 = 1234 and Hodometro2 = 5 gives "1234.005", which is 1234.005.
            get
            {
                try
                {
                    // Returns null only when both parts are null. If just one part is set, the
                    // other counts as zero.
                    if (this.Hodometro1 == null && this.Hodometro2 == null)
                        return null;

                    // The fraction is padded to three digits and cut to the first three, so at
                    // most three decimal places survive. A Hodometro2 of 1234 becomes "123".
                    return
                        Convert.ToDouble($"{this.Hodometro1.GetValueOrDefault().ToString(CultureInfo.InvariantCulture)}.{this.Hodometro2.GetValueOrDefault().ToString(CultureInfo.InvariantCulture).PadLeft(3, '0').Substring(0, 3)}", CultureInfo.InvariantCulture);
                }
                catch
                {
                    // Any parse failure reads as null and is never thrown.
                    return null;
                }
            }

            // Splits the double's invariant string form, its dot turned into a comma. The text
            // after the comma is right-padded and cut to three digits. Example: 1234.5 becomes
            // "1234,5", which gives Hodometro1 = 1234 and Hodometro2 = 500.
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
                        var hodometro = value.Value.ToString(CultureInfo.InvariantCulture).Replace('.', ',');

                        this.Hodometro1 = Convert.ToInt32(hodometro.Contains(",") ? hodometro.Substring(0, hodometro.IndexOf(',')) : hodometro);
                        // A fraction longer than three digits keeps only its first three digits.
                        this.Hodometro2 = Convert.ToInt32(hodometro.Contains(",") ? hodometro.Substring(hodometro.IndexOf(',') + 1).PadRight(3, '0').Substring(0, 3) : 0.ToString());
                    }
                }
                catch
                {
                    // A failed conversion leaves the odometer empty instead of half-written.
                    this.Hodometro1 = null;
                    this.Hodometro2 = null;
                }
            }
        }

        /// <summary>
        /// Hodômetro do rastreamento - Parte 1
        /// </summary>
        public int? Hodometro1 { get; set; }

        /// <summary>
        /// Hodômetro do rastreamento - Parte 2
        /// </summary>
        public int? Hodometro2 { get; set; }
        #endregion
    }
}
