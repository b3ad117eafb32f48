/*
 * Holds one alarm record linked to a driver summons, plus read-only Display properties that turn
 * the raw stored values into text for presentation.
 */
using InfraEstrutura.Geral.Dominio;
using System;

namespace Contexto.Operacao.Entidades
{
	public class VinculoConvocacaoAlarme
	{
		public int Codigo { get; set; }
		public int CodigoConvocacaoMotorista { get; set; }
		public int CodigoAlarmeEvento { get; set; }
		public string VeiculoIdentificador { get; set; }
		public DateTime? DataAlarme { get; set; }
		public string Ocorrencia { get; set; }
		public string Velocidade { get; set; }
		public int Reincidente { get; set; }
		public string Status { get; set; }
		public int? CodigoFCV { get; set; }
		public int CodigoEmpresa { get; set; }
		public int CodigoAlarme { get; set; }
		public int CodigoVeiculo { get; set; }
		public string Apagado { get; set; }
		public DateTime? DataExclusao { get; set; }
		public string InformacoesAdicionais { get; set; }
		public int CodigoOperacaoVeiculo { get; set; }

		public string DisplayDataVinculacao
		{
			get
			{
				// Gives an empty string when no alarm date is set; otherwise day/month/year with
				// 24-hour time.
				return DataAlarme.HasValue ? DataAlarme.Value.ToString("dd/MM/yyyy HH:mm:ss") : string.Empty;
			}
		}

		public string DisplayVelocidade
		{
			get
			{
				// A null Velocidade gives just " Km/h", because string concatenation treats null
				// as empty.
				return Velocidade + " Km/h";
			}
		}

		public string DisplayReincidente
		{
			get
			{
				return Reincidente.ToString() + "°" ;
			}
		}

		public string DisplayStatus
		{
			get
			{
				// "F" maps to Penalizado, "A" to Abonado, and anything else to Inválido; Trim
				// accepts padded codes such as "F  ", but a null Status throws.
				if (Status.Trim().Equals("F"))
					return "Penalizado";
				else if (Status.Trim().Equals("A"))
					return "Abonado";
				else
					return "Inválido";
			}
		}

		public virtual ConvocacaoMotorista ConvocacaoMotorista { get; set; }
		public virtual TipoAlarmeMotorista TipoAlarmeMotorista { get; set; }
	}
}
