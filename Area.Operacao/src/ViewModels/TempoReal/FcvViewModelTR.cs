/*
 * Presents one real-time trip record (ComumFcv from the base class) to the view: its position,
 * current and next links, numeric status codes, crew names and CSS class strings for the arrival,
 * departure and terminal indicators. The indicator and crew getters store their last computed
 * value in private fields. When their conditions no longer hold, they keep returning what an
 * earlier read produced, or the initial default. A company passed to one constructor switches the
 * final-terminal indicator to a distance-threshold rule, and reading PosicaoAtual writes into the
 * shared record.
 */
using Area.Operacao.ViewModels.Comum;
using Contexto.Comum.Entidades;
using Dominio.Operacao.ObjetoValor;
using System.Linq;
using Contexto.Operacao.Entidades;
using InfraEstrutura;
using Dominio.Operacao.Enumeradores;
using Empresa = Contexto.Comum.Entidades.Empresa;

namespace Area.Operacao.ViewModels.TempoReal
{
	public class FcvViewModelTR : FcvViewModel
	{
		private string _cobrador;
		private string _motorista;
		/// <summary>
		/// These are the initial CSS suffixes, returned until the matching getter first finds its
		/// conditions met.
		/// </summary>
		private string _sinalizadorChegada = "sinalizador-nao-realizado";
		private string _sinalizadorSaida = "sinalizador-nao-realizado";
		private string _sinalizadorTerminalInicial = "terminal-cinza";
		private string _sinalizadorTerminalFinal = "terminal-cinza";
		private bool _visivel = true;

		/// <summary>
		/// Only the constructor that takes a company sets this. When it is null,
		/// SinalizadorTerminalFinal uses the rule without a distance threshold.
		/// </summary>
		private Empresa _empresa;

		public FcvViewModelTR(FcvOP fcv, int nivelAcesso)
			: base(fcv, nivelAcesso)
		{

		}

		public FcvViewModelTR(FcvOP fcv)
			: base(fcv)
		{
		}

		public FcvViewModelTR(FcvOP fcv, Empresa empresa)
			: base(fcv)
		{
			_empresa = empresa;			
		}


		public PosicaoOP PosicaoAtual
		{
			get { 
				// Returns null only when there is no record. Otherwise each read creates an empty
				// position on the record if one is missing, and clears
				// InconformidadeDePlanejamento for an active trip in the SemPrevisaoGPD state.
				if(ComumFcv == null)
					return null;
				if(ComumFcv.PosicaoAtual == null)
					ComumFcv.PosicaoAtual = new PosicaoOP();
				if(ComumFcv.Status == StatusFCV.Ativa && ComumFcv.EstadoAtiva == EstadosFCVAtiva.SemPrevisaoGPD)
					ComumFcv.PosicaoAtual.InconformidadeDePlanejamento = false;
				return ComumFcv.PosicaoAtual; 
			}
		}

		public LinhaTerminalOP TerminalInicial
		{
			get { return ComumFcv.EnlaceAtual; }
		}

		public LinhaTerminalOP TerminalFinal
		{
			get { return ComumFcv.ProximoEnlace; }
		}

		public string SinalizadorChegada
		{
			get
			{
				// Updates only for an active trip whose current link has a recorded arrival. Early
				// wins over late when both flags are set; otherwise the previous value is
				// returned.
				if (
					ComumFcv.Status.Equals(StatusFCV.Ativa) &&
					ComumFcv.EnlaceAtual != null &&					
					(!ComumFcv.EnlaceAtual.ChegadaRealizada.IsNull())
					)
				{
					if (ComumFcv.EnlaceAtual.ChegadaAdiantada.ToBool())
						_sinalizadorChegada = "sinalizador-adiantado";
					else if (ComumFcv.EnlaceAtual.ChegadaAtrasada.ToBool())
						_sinalizadorChegada = "sinalizador-atrasado";
					else 
						_sinalizadorChegada = "sinalizador-normal";
				}
				return "sinalizador " + _sinalizadorChegada;
			}
		}

		public string SinalizadorSaida
		{
			get
			{
				if (
					ComumFcv.Status.Equals(StatusFCV.Ativa) &&
					ComumFcv.EnlaceAtual != null &&
					(!ComumFcv.EnlaceAtual.SaidaRealizada.IsNull())
					)
				{
					if (ComumFcv.EnlaceAtual.SaidaAdiantada.ToBool())
						_sinalizadorSaida = "sinalizador-adiantado";
					else if (ComumFcv.EnlaceAtual.SaidaAtrasada.ToBool())
						_sinalizadorSaida = "sinalizador-atrasado";
					else
						_sinalizadorSaida = "sinalizador-normal";
				}
				return "sinalizador " + _sinalizadorSaida;
			}
		}

		public string SinalizadorTerminalInicial
		{
			get
			{
				if (ComumFcv.Status.Equals(StatusFCV.Ativa) &&
					ComumFcv.EnlaceAtual != null)
				{
					// Any early or late flag, on either arrival or departure, turns the initial
					// terminal red. No recorded arrival or departure is needed for this check.
					if (ComumFcv.EnlaceAtual.ChegadaAdiantada.ToBool() ||
					ComumFcv.EnlaceAtual.ChegadaAtrasada.ToBool() ||
					ComumFcv.EnlaceAtual.SaidaAdiantada.ToBool() ||
					ComumFcv.EnlaceAtual.SaidaAtrasada.ToBool())
						_sinalizadorTerminalInicial = "terminal-vermelho";
					else
						_sinalizadorTerminalInicial = "terminal-verde";
				}
				return "terminal " + _sinalizadorTerminalInicial;
			}
		}

		public string SinalizadorTerminalFinal
		{
			get {
				if(_empresa != null && _empresa.BusPercentualCalcPrevisao.HasValue)
				{
					if((ComumFcv.Status.Equals(StatusFCV.Ativa) &&
					ComumFcv.EnlaceAtual != null && ComumFcv.ProximoEnlace != null
					&& !ComumFcv.EnlaceAtual.SaidaRealizada.IsNull())) {
						// With a company threshold, the colour changes only when ChegaEm is above
						// zero and DistanciaPercentual exceeds the threshold. For example, with a
						// threshold of 50, a value of 60 updates the colour and 40 keeps the
						// previous one.
						if(ComumFcv.PosicaoAtual != null && ComumFcv.PosicaoAtual.ChegaEm > 0 && 
							ComumFcv.PosicaoAtual.DistanciaPercentual > _empresa.BusPercentualCalcPrevisao.Value ) {
						if(ComumFcv.PosicaoAtual.InconformidadeChegada)
							_sinalizadorTerminalFinal = "terminal-vermelho";
						else
							_sinalizadorTerminalFinal = "terminal-verde";
						}
						
					}	
				} else {
					// Without a threshold, the colour follows InconformidadeChegada once the
					// departure is recorded and a position exists.
					if(ComumFcv.Status.Equals(StatusFCV.Ativa) &&
					ComumFcv.EnlaceAtual != null && ComumFcv.ProximoEnlace != null
					&& !ComumFcv.EnlaceAtual.SaidaRealizada.IsNull() && ComumFcv.PosicaoAtual != null) {
						if(ComumFcv.PosicaoAtual.InconformidadeChegada)
							_sinalizadorTerminalFinal = "terminal-vermelho";
						else
							_sinalizadorTerminalFinal = "terminal-verde";
					}	
				}
				
				return "terminal " + _sinalizadorTerminalFinal;
			}
		}

		public string Status
		{
			// Exposes the enum's numeric value as text, not its name.
			get { return ((int)ComumFcv.Status).ToString(); }
		}

		public string EstadoAtiva
		{
			get { return ((int)ComumFcv.EstadoAtiva).ToString(); }
		}

		public string EstadoFinalizada
		{
			get { return ((int)ComumFcv.EstadoFinalizada).ToString(); }
		}

		public string Cobrador
		{
			get
			{
				if (ComumFcv.LinhasCobradores != null && ComumFcv.LinhasCobradores.Count > 0 && PosicaoAtual != null)
				{
					LinhaCobrador cobrador = null;
					ComumFcv.LinhasCobradores.ToList().ForEach(lc =>
					{
						// Keeps the last entry in list order whose Entrada is before the position
						// time, so list order decides, not the latest Entrada. Entries at 06:00
						// then 09:00 with a position at 08:00 yield the 06:00 one. Each
						// PosicaoAtual read here also reruns that getter's side effects.
						if (lc.Entrada < PosicaoAtual.DataHora)
							cobrador = lc;
					});

					// No earlier entry gives an empty string. A null or empty collection leaves
					// the field at its last value, initially null.
					_cobrador = cobrador != null ? string.Format("{0}", cobrador.Descricao) : string.Empty;
				}
				return _cobrador;
			}
		}

		public string Motorista
		{
			get
			{
				if (ComumFcv.LinhasMotoristas != null && ComumFcv.LinhasMotoristas.Count > 0 && PosicaoAtual != null)
				{
					LinhaMotorista motorista = null;
					ComumFcv.LinhasMotoristas.ToList().ForEach(lm =>
					{
						// Chosen by the same rule as Cobrador.
						if (lm.Entrada < PosicaoAtual.DataHora)
							motorista = lm;
					});

					_motorista = motorista != null ? string.Format("{0}", motorista.Descricao) : string.Empty;
				}
				return _motorista;
			}
		}

		public string DescricaoLinha
		{
			get { return ComumFcv.DescricaoLinha; }
		}

		public string IdentificadorLinha
		{
			get { return ComumFcv.IdentificadorLinha; }
		}

		public string IdentificadorTabela
		{
			get { return ComumFcv.IdentificadorTabela; }
		}

		public string IdentificadorJornada
		{
			get { return ComumFcv.IdentificadorJornada; }
		}

		public int CodigoTipoVeiculo
		{
			get { return ComumFcv.CodigoTipoVeiculo; }
		}

		public bool Visivel
		{
			get
			{
				return _visivel;
			}

			set
			{
				_visivel = value;
			}
		}

		public bool DentroTerminal
		{
			get
			{
				return ComumFcv.PainelInfoDentroTerminal;
			}
		}

		public int? PercentualCalculoPrevisao { get; set; }

		public string FcvStatusIntegracao
		{
			get
			{			
				// Maps the integration state to a button CSS class; any other state gives an empty
				// string.
				if (ComumFcv.FCVStatusIntegracao == TipoInconformidadeFCV.Valida)
				{
					return "btn-success";
				}
				else if (ComumFcv.FCVStatusIntegracao == TipoInconformidadeFCV.DadosDesatualizados)
				{
					return "btn-warning";
				}
				else if (ComumFcv.FCVStatusIntegracao == TipoInconformidadeFCV.DeRouteString)
				{
					return "btn-danger";				
				}
				return string.Empty;
			}
		}

		public string HintBotaoFcv {
			get {
				return ComumFcv.HintBotaoFcv;
			}
		}

		public System.DateTime? DataHoraInicioFcv
		{
			get {
				return ComumFcv.DataHoraInicio;
			}
		}
	}
}
