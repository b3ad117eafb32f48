using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text;

namespace Contexto.Veiculos.Entidades
{
	/// <summary>
	/// Alarm raised for a vehicle, with the position, address and status where it fired.
	/// </summary>
	[Serializable]
	public class VeiculoAlarme : ICloneable
	{
		public Int32 Codigo { get; set; }
		public Int32 CodigoVeiculo { get; set; }
		public Int32 CodigoAVL { get; set; }
		public Int32 CodigoDispositivo { get; set; }
		public Int32 CodigoAlarmeEvento { get; set; }
		public Int32 CodigoEmpresa { get; set; }
		public Int32? CodigoUsuario { get; set; }
		public DateTime? DataHoraAlarme { get; set; }
		public DateTime? DatahoraGMT { get; set; }
		public DateTime? DataHoraTermino { get; set; }
		public String Observacao { get; set; }
		public String Status { get; set; }
		public Int32? Longitude { get; set; }
		public Int32? Latitude { get; set; }
		public Int32? Velocidade { get; set; }
		public Int32? SinalGPS { get; set; }
		public Int32? Direcao { get; set; }
		public Int32? NivelAcesso { get; set; }
		public String Endereco { get; set; }
		public String Bairro { get; set; }
		public String Cidade { get; set; }
		public String UF { get; set; }
		public String Mensagem { get; set; }
		public Int32? RegraOrigem { get; set; }
		public DateTime? EventoRelacaoDataHora { get; set; }
		public Int32? EventoRelacaoLatitude { get; set; }
		public Int32? EventoRelacaoLongitude { get; set; }
		public Int32? CodigoInconformPacMan { get; set; }
		public String EventoRelacaoOS { get; set; }
		public String CodigoOS { get; set; }
		public Int32? CodigoSetorCumprimento { get; set; }
		public Int32? TipoAtraso { get; set; }
		public String Processado { get; set; }
		public String AguardoHistorico { get; set; }
		public DateTime DataHoraInsercao { get; set; }
		public Int32? CodigoLinha { get; set; }
		public Int32? CodigoRegistroTerminal { get; set; }
		public Int32? CodigoAlarmesJustificativas { get; set; }
		public Int32? CodigoAlarmePai { get; set; }
		public String Motorista { get; set; }
        /// <summary>
        /// Shallow copy: collections and navigations stay shared with the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

		public Int32? Hodometro1 { get; set; }
		public Int32? Hodometro2 { get; set; }
		public Int32? Horimetro { get; set; }
		public Int32? CodigoRegistroTerminalOcorrenc { get; set; }
		public Int32? CodigoJustificativaInvalidacao { get; set; }
		public Int32? CodigoJustificativaTabVertical { get; set; }
		public DateTime? DataHoraFim { get; set; }
		public String Estornado { get; set; }
		public Int32? CodigoAlarmeOrigem { get; set; }
		public Int32 CodigoOperacao { get; set; }
		public String IdentificadorDispositivoEvento { get; set; }

		public virtual Empresa Empresa { get; set; }
		public virtual ICollection<VeiculoAlarmeInfDin> VeiculosAlarmesInfDin { get; set; }
		/// <summary>
		/// Not virtual, so it loads only when included.
		/// </summary>
		public AlarmeEvento AlarmesEventos { get; set; }
		public virtual ICollection<VeiculoAlarmeParametro> Parametros { get; set; }

		/// <summary>
		/// Pairs parameters, ordered by CodigoParametro, with details, ordered by Codigo, by
		/// position, as "Desc: info" separated by spaces. With two parameters and three details the
		/// result is "A: x B: y; z". The result is empty when either collection is null or there
		/// are more parameters than details.
		/// </summary>
		[NotMapped]
		public String InformacoesAdicionais
		{
			get
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				if (Parametros != null && VeiculosAlarmesInfDin != null && Parametros.Count <= VeiculosAlarmesInfDin.Count)
				{
					List<VeiculoAlarmeParametro> listParams = Parametros.OrderBy(i => i.CodigoParametro).ToList();
					List<VeiculoAlarmeInfDin> listInfDin = VeiculosAlarmesInfDin.OrderBy(i => i.Codigo).ToList();
					for (int i = 0; i < Parametros.Count; i++)
						sb.Append(String.Format((i == Parametros.Count - 1) ? "{0}: {1}" : "{0}: {1} ", listParams[i].DescricaoParametro, listInfDin[i].Informacao));

					// Caso o alarme tenha mais informações que parâmetros, adicionar as informações a mais com valores.
					if (VeiculosAlarmesInfDin.Count > Parametros.Count)
					{
						for (int i = Parametros.Count; i < VeiculosAlarmesInfDin.Count; i++)
							sb.Append("; " + listInfDin[i].Informacao);
					}
				}
				return sb.ToString();
			}
		}
	}
}
