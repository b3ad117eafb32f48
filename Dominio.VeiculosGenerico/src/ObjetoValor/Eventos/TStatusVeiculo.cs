/*
 * Turns a vehicle's raw single-letter status codes into Portuguese display labels for ignition,
 * connection and three sensors. The raw codes sit in plain settable properties, and the label
 * properties compute from them on each read. A sensor label also depends on the connection code: a
 * "D" connection code or a missing sensor code gives "Desconhecido" whatever the sensor reports.
 */
using System;

namespace Dominio.VeiculosGenerico.ObjetoValor.Eventos
{
    /// <summary>
    /// Connection, ignition and sensor status of a vehicle.
    /// </summary>
    public class TStatusVeiculo
    {
        public int CodigoVeiculo { get; set; }
        public int CodigoAVL { get; set; }
        public string Conectado { get; set; }
        public string Ignicao { get; set; }
        public string Motorista { get; set; }
        public string NumeroSerie { get; set; }
        public string Tecnologia { get; set; }
        public string StatusSensor1 { get; set; }
        public string StatusSensor2 { get; set; }
        public string StatusSensor3 { get; set; }

        public string StatusIgnicao
        {
            get
            {
                // "L" gives Ligada and "D" gives Desligada; any other code, or a blank one, gives
                // Desconhecida. The comparison is case-sensitive, so "l" gives Desconhecida.
                return !string.IsNullOrWhiteSpace(Ignicao) ? Ignicao.Equals("L") ? "Ligada" : (Ignicao.Equals("D") ? "Desligada" : "Desconhecida") : "Desconhecida";
            }
            set
            {
                // The value is discarded; the setter only lets the property be assigned.
                var x = value;
            }
        }

        public string VeiculoConectado
        {
            get
            {
                // Only "T" reads as connected, so "D" or any other non-blank code gives
                // Desconectado.
                return !string.IsNullOrWhiteSpace(Conectado) ? Conectado.Equals("T") ? "Conectado" : "Desconectado" : "Desconhecido";
            }
            set
            {
                var x = value;
            }
        }

		public string Sensor1
		{
			get
			{
				// A null Conectado reads as unknown, as VeiculoConectado shows it.
				if (Conectado == null || Conectado.Equals("D") || StatusSensor1 == null)
					return "Desconhecido";

				// Example: Conectado "T" with StatusSensor1 "L" gives Ligado, while StatusSensor1
				// "X" gives Desconhecido.
				return StatusSensor1.Equals("L") ? "Ligado" : StatusSensor1.Equals("D") ? "Desligado" : "Desconhecido";
			}
		}

		public string Sensor2
		{
			get
			{
				if (Conectado == null || Conectado.Equals("D") || StatusSensor2 == null)
					return "Desconhecido";

				return StatusSensor2.Equals("L") ? "Ligado" : StatusSensor2.Equals("D") ? "Desligado" : "Desconhecido";
			}
		}

		public string Sensor3
		{
			get
			{
				if (Conectado == null || Conectado.Equals("D") || StatusSensor3 == null)
					return "Desconhecido";

				return StatusSensor3.Equals("L") ? "Ligado" : StatusSensor3.Equals("D") ? "Desligado" : "Desconhecido";
			}
		}
	}
}
