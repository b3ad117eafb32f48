/*
 * Describes one alarm parameter, with navigation properties to both alarm types.
 */
using System;
using InfraEstrutura.Geral.Helpers.Extensions;

namespace Contexto.VeiculosGenerico.Entidades
{
	[Serializable]
	public class VeiculoAlarmeParametro
	{
		public long CodigoParametro { get; set; }
		public string DescricaoParametro { get; set;}
		/// <summary>
		/// Nullable, so a parameter can exist without an alarm code.
		/// </summary>
		public int? CodigoAlarme { get; set; }

		public virtual VeiculoATelemetriaMotorista VeiculoAlarmeTelemetria { get; set; }
		public virtual VeiculoAlarme VeiculosAlarmes { get; set; }
	}
}
