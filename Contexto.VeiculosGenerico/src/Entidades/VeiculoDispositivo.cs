/*
 * Links a vehicle to a device, with an activation time, removal data, an optional CodigoAvl and
 * navigation to the vehicle, the device and their periodic records.
 */
using System;
using System.Collections.Generic;

namespace Contexto.VeiculosGenerico.Entidades
{
	[Serializable]
	public class VeiculoDispositivo
	{
		public int Codigo { get; set; }
		public int CodigoVeiculo { get; set; }
		public int CodigoDispositivo { get; set; }
		public string Descricao { get; set; }
		/// <summary>
		/// Null while no removal time is recorded, since DataHoraAtivacao alone is required.
		/// </summary>
		public DateTime? DataHoraRemocao { get; set; }
		public string Removido { get; set; }
		public int? CodigoAvl { get; set; }
        public DateTime DataHoraAtivacao { get; set; }

		public virtual Veiculo Veiculo { get; set; }
		public virtual Dispositivos Dispositivo { get; set; }
		public virtual ICollection<VeiculoDispositivoPeriodico> VeiculoDispositivoPeriodico { get; set; }
	}
}
