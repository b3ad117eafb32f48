/*
 * Row for a vehicle grid that extends VeiculoPeriodico with identity, company, driver, operation
 * and alarm fields, and derives readable ignition, connection, date and timestamp values from the
 * inherited raw fields.
 */
using Dominio.ObjetosDeValor;
using Dominio.ObjetosDeValor.Embarcador.GrupoPessoas;
using Dominio.ObjetosDeValor.Embarcador.ConsultaVeiculoGestaoPatio;
using System;
using System.Collections.Generic;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    public class VeiculoItemGrid : VeiculoPeriodico
    {
		/// <summary>
		/// Defaults to true, so a row is visible until Visivel is set to false.
		/// </summary>
		private bool isVisivel = true;

		private static DateTime dateTimeStamp = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public string Identificador { get; set; }

        public string Placa { get; set; }

        public int TipoVeiculo { get; set; }
        public string Descricao { get; set; }
        public int CodigoEmpresa { get; set; }
        public string NumeroSerie { get; set; }

        public int PossuiAlarmeCritico { get; set; }
        public string Reserva { get; set; }

        public string StatusIgnicao
        {
            get
            {
                // "L" gives "Ligada", "D" gives "Desligada", and anything else, including blank,
                // gives "Desconhecida", with a feminine ending unlike the base sensor labels.
                return !string.IsNullOrWhiteSpace(Ignicao) ? Ignicao.Equals("L") ? "Ligada" : (Ignicao.Equals("D") ? "Desligada" : "Desconhecida") : "Desconhecida";
            }
            set
            {
                // The assigned value is discarded, and reads always derive from Ignicao.
                var x = value;
            }
        }

        public string VeiculoConectado
        {
            get
            {
                // "T" means connected and any other non-blank value means disconnected; null or
                // blank gives "Desconhecido".
                return !string.IsNullOrWhiteSpace(Conectado) ? Conectado.Equals("T") ? "Conectado" : "Desconectado" : "Desconhecido";
            }
            set
            {
                // Assignments are dropped, and the label always comes from Conectado.
                var x = value;
            }
        }

        public string DataHoraUltimoPeriodico
        {
            get
            {
                // Gives empty text when DataHora is absent; the slashes and colons follow the
                // current culture.
                if (DataHora.HasValue)
                    return string.Format("{0:dd/MM/yyyy HH:mm:ss}", DataHora.Value);
                else
                    return string.Empty;
            }
            set
            {
                var x = value;
            }
        }

        public double DataHoraTimeStamp
        {
            get
            {
                // Milliseconds since 2000-01-01 UTC, the same epoch TPontoPeriodico uses, or 0
                // without DataHora, so a missing time and exactly that midnight both give 0.
                return DataHora.HasValue ? (DataHora.Value - dateTimeStamp).TotalMilliseconds : 0;
            }
            set
            {
                // Assignments are ignored.
                var x = value;
            }
        }

        public string Motorista { get; set; }

        public int QuantidadeAlarmesPendentes { get; set; }
        public int CodigoOperacao { get; set; }

        public string DescricaoOperacao { get; set; }
        public int CodigoGrupoControle { get; set; }
        public string DescricaoGrupoControle { get; set; }
        public List<GrupoControle> GrupoControle { get; set; }

        public bool Visivel
        {
            get { return isVisivel; }
            set { isVisivel = value; }
        }

        public IEnumerable<OperacaoVinculadaVeiculo> OperacoesVinculadasVeiculo { get; set; }

        public DateTime? DataUltimoAlarme { get; set; }
        public string Manutencao { get; set; }
        /// <summary>
        /// "T" means Oficina, and anything else, including null, means Disponível.
        /// </summary>
        public string ManutencaoDisplay { get { return "T".Equals(Manutencao) ? "Oficina" : "Disponível"; } }
        public string DVR { get; set; }
    }
}
