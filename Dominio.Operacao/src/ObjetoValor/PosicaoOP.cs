/*
 * Extends Posicao with a vehicle's progress along a journey. EfetuarCalculos turns the
 * remaining-distance share into distance covered and average speed. EfetuarCalculoPrevicaoChegada
 * compares forecast and planned arrival times. EfetuarCalculoInconformidadeEntreEnlaces marks the
 * position as out of plan when it lies between one terminal link and the next. These methods fill
 * the stored fields, and the string properties then format them for display.
 */
using Contexto.Operacao.Entidades;
using Dominio.Operacao.Helpers;
using InfraEstrutura;
using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Dominio.Operacao.ObjetoValor
{

    [Serializable]
    public class PosicaoOP : Posicao
    {
        public PosicaoOP()
        {
            // Starts with no planning nonconformity and an empty, non-null terminal list.
            this.InconformidadeDePlanejamento = false;
            this.TerminaisEmInconformidadePlanejamento = new List<LinhaTerminalOP>();
        }
        public DateTime DataHora { get; set; }
        public DateTime? DataHoraSaida { get; set; }
        public DateTime? PrevisaoChegada { get; set; }

        public bool InconformidadeChegada { get; set; }

        public int CodigoPontoOnibus { get; set; }
        public int CodigoRegistroTerminal { get; set; }

        /// <summary>
        /// EfetuarCalculos treats this as the percentage still to go; a negative value means no
        /// calculation.
        /// </summary>
        public double DistanciaPercentualBus { get; set; }

        double _distanciaPercentual;
        double _distanciaPercorridaMetros;
        double _distanciaPercorridaKM;
        double _velocidadeMedia;

        public double DistanciaPercentual
        {
            get
            {
                return _distanciaPercentual;
            }
            set
            {
                _distanciaPercentual = value;
            }
        }

        public string Percentual
        {
            get
            {
                // F gives two decimals in the current culture, as do Metros, Kilometros and
                // Velocidade.
                return this.DistanciaPercentual.ToString("F");
            }
        }

        public double DistanciaPercorridaMetros
        {
            get
            {
                return _distanciaPercorridaMetros;
            }
            set
            {
                _distanciaPercorridaMetros = value;
            }
        }

        public string Metros
        {
            get
            {
                return this.DistanciaPercorridaMetros.ToString("F");
            }
        }

        public double DistanciaPercorridaKM
        {
            get
            {
                return _distanciaPercorridaKM;
            }
            set
            {
                _distanciaPercorridaKM = value;
            }
        }

        public string Kilometros
        {
            get
            {
                return this.DistanciaPercorridaKM.ToString("F");
            }
        }

        public double VelocidadeMedia
        {
            get
            {
                // Infinity or NaN appear when DataHora equals the departure time, a division by
                // zero seconds; both read as 0.
                if (!double.IsInfinity(_velocidadeMedia) && !double.IsNaN(_velocidadeMedia))
                    return _velocidadeMedia;
                else
                    return 0;


            }
            set
            {
                _velocidadeMedia = value;
            }
        }

        public string Velocidade
        {
            get
            {
                return this.VelocidadeMedia.ToString("F");
            }
        }

        /// <summary>
        /// Example: DistanciaPercentualBus 25 with 20000 m total gives 75%, 15000 m and 15 km. If
        /// 1500 s have passed since departure, that is 10 m/s, or 36 km/h. When the input is
        /// negative, every stored value stays as it was.
        /// </summary>
        public void EfetuarCalculos(int distanciaTotalMetros, DateTime? dataHoraSaida)
        {
            if (this.DistanciaPercentualBus >= 0)
            {
                _distanciaPercentual = 100 - this.DistanciaPercentualBus;
                _distanciaPercorridaMetros = (distanciaTotalMetros * _distanciaPercentual / 100);
                _distanciaPercorridaKM = (_distanciaPercorridaMetros / 1000);


                // Speed and DataHoraSaida are set only when the departure time passes the IsNull
                // check; otherwise the previous speed is kept.
                if (!dataHoraSaida.IsNull())
                {
                    this.DataHoraSaida = dataHoraSaida;
                    double velocidadeMSec = _distanciaPercorridaMetros / (this.DataHora - dataHoraSaida.Value).TotalSeconds;
                    // Multiplying m/s by 3.6 gives km/h.
                    _velocidadeMedia = velocidadeMSec * 3.6;
                }
            }
        }

        /// <summary>
        /// With its own forecast, DiffPrevisao is the absolute gap from the planned arrival in
        /// milliseconds, and PrevisaoTotalMinutos is the signed gap in whole minutes. A forecast 10
        /// minutes after plan gives 600000 and 10. Without a forecast, only ChegaEm is set, from
        /// departure to planned arrival.
        /// </summary>
        public void EfetuarCalculoPrevicaoChegada(DateTime chegadaPrevista, DateTime? dataHoraSaida)
        {
            if (!this.PrevisaoChegada.IsNull())
            {
                TimeSpan diffTime = this.PrevisaoChegada.Value - chegadaPrevista;
                this.DiffPrevisao = Math.Abs(diffTime.TotalMilliseconds);
                // Math.Round with no mode rounds halves to even, so 2.5 minutes becomes 2.
                this.PrevisaoTotalMinutos = (int)Math.Round(diffTime.TotalMinutes, 0);
                // ChegaEm is the absolute distance in milliseconds from this position's time to
                // the forecast.
                this.ChegaEm = Math.Abs((this.PrevisaoChegada.Value - this.DataHora).TotalMilliseconds);
            }
            else if (!dataHoraSaida.IsNull())
            {
                this.ChegaEm = Math.Abs((chegadaPrevista - dataHoraSaida.Value).TotalMilliseconds);
            }
        }

		/// <summary>
		/// Este metodo verifica se dada uma posição ela está exatamente entre um inicio de uma tabela e termino de outra
		/// </summary>
		/// <param name="_terminais">Terminais na sequencia da jornada</param>
		/// <param name="termVigenteInicio">terminal vigente de inicio</param>
		/// <param name="termVigenteFim">terminal vigente final</param>
		public void EfetuarCalculoInconformidadeEntreEnlaces(List<LinhaTerminalOP> _terminais, LinhaTerminalOP termVigenteInicio, LinhaTerminalOP termVigenteFim)
		{

			// Terminal codes give the journey order. The list must not be empty, because Last()
			// below throws on an empty list.
			var terminais = _terminais.OrderBy(t => t.Codigo).ToList();
			//comparação deve ser feita considerando o TIMEZONE corrigido
			var dataComparacao = DateTime.Now;


			// Local time is used unless the shared Operacoes list has the operation of
			// termVigenteInicio, whose HorasCorrigida then replaces it.
			if (termVigenteInicio != null && HelperOperacoes.Operacoes != null && HelperOperacoes.Operacoes.Count > 0)
			{
				var operacao = HelperOperacoes.Operacoes.FirstOrDefault(o => o.Codigo == termVigenteInicio.CodigoOperacao);
				if (operacao != null)
				{
					dataComparacao = operacao.HorasCorrigida;
				}
			}



			// Anterior is the last terminal whose planned arrival has already passed but comes
			// after termVigenteFim's. Proximo is the first terminal still ahead, or the last one
			// when all have passed, so it is never null here.
			var terminalPrevistoAnterior = termVigenteFim == null ? null : terminais.LastOrDefault(t => t.ChegadaPrevista <= dataComparacao && t.ChegadaPrevista > termVigenteFim.ChegadaPrevista);
			var terminalPrevistoProximo = terminais.FirstOrDefault(t => t.ChegadaPrevista > dataComparacao) ?? terminais.Last();

			// In effect, the flag needs both current terminals and a passed terminal after
			// termVigenteFim. Example: termVigenteFim planned for 10:00, a terminal planned for
			// 10:20, and the time now 10:30.
			this.InconformidadeDePlanejamento = terminalPrevistoAnterior != null && termVigenteFim != null && termVigenteInicio != null && terminalPrevistoProximo != null;

			if (InconformidadeDePlanejamento)
			{
				// Positions more than a day after the start terminal's planned arrival are not
				// flagged.
				var difInicioComposicao = (dataComparacao - termVigenteInicio.ChegadaPrevista).TotalDays;

				if (difInicioComposicao > 1)
				{
					TemMaisTerminais = false;
					TerminaisEmInconformidadePlanejamento = new List<LinhaTerminalOP>();
					InconformidadeDePlanejamento = false;
				}
				else
				{
					// Takes the terminals whose codes lie from termVigenteFim through the next
					// planned one, inclusive. Seven matches list five and set TemMaisTerminais.
					var maisterminais = terminais.Where(t => t.Codigo >= termVigenteFim.Codigo && t.Codigo <= terminalPrevistoProximo.Codigo).ToList();
					TerminaisEmInconformidadePlanejamento = maisterminais.Take(5).ToList();
					TemMaisTerminais = maisterminais.Count() > TerminaisEmInconformidadePlanejamento.Count;
				}
			}
			else
			{
				// Clears the list so no terminals from an earlier call remain.
				TemMaisTerminais = false;
				TerminaisEmInconformidadePlanejamento = new List<LinhaTerminalOP>();
			}
		}


		public string DataAtualizacao
        {
            get
            {
                // DateTime.MinValue means DataHora was never set, so the departure time is used,
                // or an empty string when that is missing too.
                if(DataHora != DateTime.MinValue)
                    return DataHora.ToLongTimeString();
                else if (DataHoraSaida.HasValue)
                    return DataHoraSaida.Value.ToLongTimeString();
                else
                    return "";
            }
        }

        public string DataAtualizacaoMin
        {
            get
            {
                // Day-first fixed pattern; the slash follows the current culture's date separator.
                return this.DataHora.ToString("dd/MM/yyyy HH:mm:ss");
            }
        }

        public string Previsao
        {
            get
            {
                // Empty string when there is no forecast.
                var dif = string.Empty;
                if (!this.PrevisaoChegada.IsNull())
                    dif = this.PrevisaoChegada.Value.ToLongTimeString();
                return dif;
            }
        }

        public int PrevisaoTotalMinutos { get; set; }

        /// <summary>
        /// Milliseconds, set only by EfetuarCalculoPrevicaoChegada.
        /// </summary>
        public double DiffPrevisao { get; set; }

        public double ChegaEm { get; set; }


		public bool InconformidadeDePlanejamento { get; set; }
		public List<LinhaTerminalOP> TerminaisEmInconformidadePlanejamento { get; set; }
		public bool TemMaisTerminais { get; set; }
	}
}
