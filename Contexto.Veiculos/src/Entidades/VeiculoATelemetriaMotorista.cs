using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text;

namespace Contexto.Veiculos.Entidades
{
	[Serializable]
	public class VeiculoATelemetriaMotorista 
	{
		#region DbProperty

		public int CodigoAlarme { get; set; }
		public string Status { get; set; }
		public DateTime DataHoraAlarme { get; set; }
		public int CodigoVeiculo { get; set; }

		public string DescricaoAlarme { get; set; }
		public string IdentificadorTipo { get; set; }
		public string Motorista { get; set; }
		public int CodigoOperacoes { get; set; }
		
		public virtual ICollection<VeiculoAlarmeParametro> Parametros { get; set; }
		public virtual ICollection<VeiculoAlarmeInfDin> InformacoesDinamicas { get; set; }

		#endregion DbProperty

		#region NotMapped
		/// <summary>
		/// Built on each read from the loaded collections and never stored.
		/// </summary>
		[NotMapped]
		public string InformacoesAdicionais 
		{
			get
			{
				var sb = new StringBuilder();
                if (Parametros != null && InformacoesDinamicas != null)
                {
                    // Parameters and dynamic informations are paired by position after sorting
                    // each by its code, so the i-th parameter description labels the i-th
                    // information.
                    var parametros = Parametros.OrderBy(i=> i.CodigoParametro).ToList();
                    var informacoesDinamicas = InformacoesDinamicas.OrderBy(i=> i.Codigo).ToList();

                    if (Parametros.Count <= InformacoesDinamicas.Count)
                    {
                        // Pairs are separated by a single space, and the last parameter gets no
                        // trailing space.
                        for (int i = 0; i < Parametros.Count; i++)
                            sb.Append(string.Format(i == (Parametros.Count - 1) ? "{0}: {1}" : "{0}: {1} ",
                                parametros[i].DescricaoParametro,
                                informacoesDinamicas[i].Informacao));

                        // Informations left over after every parameter is paired are appended as
                        // "; value", with no label.
                        if (InformacoesDinamicas.Count > Parametros.Count)
                        {
                            for (int i = Parametros.Count; i <= InformacoesDinamicas.Count - 1; i++)
                                sb.Append("; " + informacoesDinamicas[i].Informacao);
                        }
                    }
                    else if (Parametros.Count > InformacoesDinamicas.Count)
                    {
                        // Only as many pairs as there are informations are written, and parameters
                        // without a matching information are left out. The no-trailing-space test
                        // still uses the parameter count, so the last written pair keeps its
                        // trailing space.
                        for (int i = 0; i <= InformacoesDinamicas.Count - 1; i++)
                            sb.Append(string.Format(i == (Parametros.Count - 1) ? "{0}: {1}" : "{0}: {1} ",
                                parametros[i].DescricaoParametro,
                                informacoesDinamicas[i].Informacao));
                    }
                }
                // This is an empty string when Parametros is null.
                return sb.ToString();
			}
		}

		[NotMapped]
		public string DescricaoAlarmeUsuario { get; set; }

		[NotMapped]
		public string Alertar { get; set; }

		[NotMapped]
		public int CodigoEmpresa { get; set; }

		/// <summary>
		/// The alarm page fills these from VEICULOS_ALARMES; the names that stand for a column of
		/// the view read and write that column.
		/// </summary>
		[NotMapped]
		public int Codigo { get { return CodigoAlarme; } set { CodigoAlarme = value; } }

		[NotMapped]
		public int CodigoOperacao { get { return CodigoOperacoes; } set { CodigoOperacoes = value; } }

		[NotMapped]
		public ICollection<VeiculoAlarmeInfDin> VeiculosAlarmesInfDin { get { return InformacoesDinamicas; } set { InformacoesDinamicas = value; } }

		[NotMapped]
		public int CodigoAlarmeEvento { get; set; }

		[NotMapped]
		public AlarmeEvento AlarmeEvento { get; set; }

		[NotMapped]
		public DateTime? DataHoraFim { get; set; }

		[NotMapped]
		public DateTime? DatahoraGMT { get; set; }

		[NotMapped]
		public DateTime? DataHoraGMTAlarme { get { return DatahoraGMT; } set { DatahoraGMT = value; } }

		[NotMapped]
		public string IdentificadorDispositivoEvento { get; set; }

		[NotMapped]
		public VeiculosAlarmesIntegracao VeiculosAlarmesIntegracaos { get; set; }
		#endregion NotMapped
	}
}
