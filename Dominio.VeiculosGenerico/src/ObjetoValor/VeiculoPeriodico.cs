/*
 * Raw periodic state of a vehicle-device pair as stored. Its odometer is split into two integer
 * columns, and its sensor labels are derived from the one-letter StatusSensor codes and Conectado;
 * VeiculoItemGrid builds its display fields on top of it.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Dominio.VeiculosGenerico.ObjetoValor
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
        /// <summary>
        /// A fixed comma separator keeps the Hodometro text round trip independent of the current
        /// culture.
        /// </summary>
        private static readonly NumberFormatInfo FormatoHodometro = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." };
        /// <summary>
        /// Retorna o campo Hodometro(numeric(12,2) para esse objeto, separando ele em duas colunas inteiras Hodometro1 e Hodometro2 para ser convertido no WebService
        /// </summary>
        public double? Hodometro
        {
            get
            {
                try
                {
					// One set part is enough because the missing one counts as zero, so a
					// Hodometro2 of 50 on its own gives 0.05.
					if (!Hodometro1.HasValue && !Hodometro2.HasValue)
						return null;
					// The same odometer split as VeiculoAtualizado: the number is rebuilt as
					// "int,fff" text and parsed with a comma as decimal separator.
					return Convert.ToDouble(((Hodometro1.HasValue ? Hodometro1.Value : 0).ToString() + "," + ((Hodometro2.HasValue ? Hodometro2.Value : 0).ToString().PadLeft(3, '0').Substring(0, 3))), FormatoHodometro);
				}
				catch
				{
					// Any parse failure yields null instead of an exception.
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
					}
					else
					{
						// double.ToString with this provider uses the general format, so 98765.25
						// becomes "98765,25"; Hodometro1 then gets 98765, and Hodometro2 gets "25"
						// padded to 250.
						var valor = value.Value.ToString(FormatoHodometro);
						Hodometro1 = Convert.ToInt32(valor.Contains(",") ? valor.Substring(0, valor.IndexOf(',')) : valor);
						Hodometro2 = Convert.ToInt32(valor.Contains(",") ? valor.Substring(valor.IndexOf(',') + 1).PadRight(3, '0').Substring(0, 3) : 0.ToString());
					}
				}
				catch
				{
					// A failed conversion, such as a whole part beyond Int32, leaves both parts
					// null rather than a partial value.
					Hodometro1 = null;
					Hodometro2 = null;
				}
            }
        }
        public int? Hodometro1 { get; set; }
        public int? Hodometro2 { get; set; }
        public string Ignicao { get; set; }
        public string Conectado { get; set; }
        public string Sensor1
        {
            get
            {
                // Because && binds before ||, "Desconhecido" comes back when Conectado is exactly
                // "D" or the status is null; a null Conectado does not block the label.
                if (Conectado != null && Conectado.Equals("D") || StatusSensor1 == null)
                    return "Desconhecido";

                // "L" gives "Ligado", "D" gives "Desligado", and anything else gives
                // "Desconhecido".
                return StatusSensor1.Equals("L") ? "Ligado" : StatusSensor1.Equals("D") ? "Desligado" : "Desconhecido";
            }
        }
        public string Sensor2
        {
            get
            {
                // Follows the same rule as Sensor1, applied to StatusSensor2.
                if (Conectado != null && Conectado.Equals("D") || StatusSensor2 == null)
                    return "Desconhecido";

                return StatusSensor2.Equals("L") ? "Ligado" : StatusSensor2.Equals("D") ? "Desligado" : "Desconhecido";
            }
        }
        public string Sensor3
        {
            get
            {
                // Follows the same rule as Sensor1, applied to StatusSensor3.
                if (Conectado != null && Conectado.Equals("D") || StatusSensor3 == null)
                    return "Desconhecido";

                return StatusSensor3.Equals("L") ? "Ligado" : StatusSensor3.Equals("D") ? "Desligado" : "Desconhecido";
            }
        }
        public string StatusSensor1 { get; set; }
        public string StatusSensor2 { get; set; }
        public string StatusSensor3 { get; set; }
    }
}
