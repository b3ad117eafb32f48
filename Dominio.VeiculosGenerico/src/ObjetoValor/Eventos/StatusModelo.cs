/*
 * Wraps a TStatusVeiculo and maps its one-letter codes to labels, with "T" meaning connected and
 * "L" meaning ignition on; the sensor values pass through unchanged.
 */
using System;

namespace Dominio.VeiculosGenerico.ObjetoValor.Eventos
{
    public class StatusModelo
    {
        public TStatusVeiculo Status { get; set; }

        public StatusModelo(TStatusVeiculo status)
        {
            this.Status = status;
        }

        public string Avl
        {
            get
            {
                return Status.Conectado;
            }
        }

        public string Ignicao
        {
            get
            {
                string ign = "0";
                // Unless Conectado is "T", Ignicao reports "0" whatever value is stored; a null
                // Conectado throws.
                if (Status.Conectado.Equals("T"))
                {
                    ign = Status.Ignicao;
                }
                return ign;
            }
        }

        public string Conectado
        {
            get
            {
                // Any value other than "T" reads as "Desconectado".
                return Status.Conectado.Equals("T") ? "Conectado" : "Desconectado";
            }
        }

		public string StatusIgnicao
		{
			get
			{
				string ign = "Desconhecido";
				// Null or blank gives "Desconhecido"; "L" gives "Ligada", and every other value,
				// including unknown ones, gives "Desligada".
				if (!string.IsNullOrWhiteSpace(Status.Ignicao))
				{
					ign = Status.Ignicao.Equals("L") ? "Ligada" : "Desligada";
				}
				return ign;
			}
		}

        public string Sensor1
        {
            get
            {
                // These are raw status strings, unlike the translated sensor labels in
                // VeiculoPeriodico.
                return Status.StatusSensor1;
            }
        }

        public string Sensor2
        {
            get
            {
                return Status.StatusSensor2;
            }
        }

        public string Sensor3
        {
            get
            {
                return Status.StatusSensor3;
            }
        }
    }
}
