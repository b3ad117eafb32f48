using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Linq;
using InfraEstrutura.Geral.Helpers.Extensions;

namespace Contexto.VeiculosGenerico.Entidades
{
	[Serializable]
	public class VeiculoUltimaPosicao 
	{
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoDispositivo { get; set; }
        public DateTime? DataHora { get; set; }
        public int? Longitude { get; set; }
        public int? Latitude { get; set; }
        public int? Velocidade { get; set; }
        public int? SinalCelular { get; set; }
        public int? SinalGps { get; set; }
        public DateTime? DataHoraInsercao { get; set; }
        public string Parado { get; set; }
        public int Direcao { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string Uf { get; set; }

		/// <summary>
		/// The odometer is stored as an integer part and a three-digit fractional part. Parsing
		/// uses the invariant culture, so it does not depend on the current culture.
		/// </summary>
		[NotMapped]
		public double? Hodometro
		{
			set
			{
				try
				{
					if (value.HasValue)
					{
						var hodometro = value.Value.ToString(CultureInfo.InvariantCulture).Replace('.', ',');

						// For example, 1234,5 gives Hodometro1 = 1234 and Hodometro2 = 500,
						// because "5" is right-padded to "500".
						Hodometro1 = Convert.ToInt32(hodometro.Contains(",")
							? hodometro.Substring(0, hodometro.IndexOf(','))
							: hodometro);
						Hodometro2 = Convert.ToInt32(hodometro.Contains(",")
							? hodometro.Substring(hodometro.IndexOf(',')+1).PadRight(3, '0').Substring(0, 3)
							: (0).ToString());
					}
					else
					{
						Hodometro1 = null;
						Hodometro2 = null;
					}
				}
				catch
				{
					Hodometro1 = null;
					Hodometro2 = null;
				}
			}
			get
			{
				try
				{
					// The getter left-pads the fraction to three digits and keeps only the first
					// three. So 7 reads back as .007, and 5678 is cut to .567.
					return Hodometro1 == null && Hodometro2 == null
						? (double?)null
						: Convert.ToDouble((Hodometro1 ?? 0).ToString() + "." + 
                        (Hodometro2 ?? 0).ToString().PadLeft(3, '0').Substring(0,3), CultureInfo.InvariantCulture);
				}
				catch
				{
					return null;
				}
			}
		}

		public int? Hodometro1 { get; set; }
		public int? Hodometro2 { get; set; }
		public int? Horimetro { get; set; }
		public string Tipo { get; set; }
    }
}
