/*
 * Value objects and view models for vehicle tracking and for bus lines run by schedule, mostly
 * plain property bags filled by other layers and read by the interface. Several types turn raw
 * data into display values inside their getters: "T"/"L" flags become Portuguese labels, integer
 * coordinates in millionths of a degree become degrees, and timestamps become formatted strings or
 * milliseconds since the Unix epoch. PosicaoOP also holds methods that a caller runs to fill its
 * distance, speed, arrival-forecast and schedule-deviation fields, which the caller then reads
 * through its formatted properties. PosicaoOP reads the shared HelperOperacoes.Operacoes
 * collection to pick the reference time for the schedule check.
 */
using Contexto;
using System;
using System.Linq;
using System.Collections.Generic;
using InfraEstrutura;
using Area.Comum;
using Area.Comum.Util;
using Area.Comum.GerenciadorUnidadeTrabalho;
using Contexto.Veiculos;
using Dominio.Veiculos.Enumeradores;
using Dominio.Veiculos.Helpers;
using Dominio.Comum.Dadoslog;
using Dominio.Comum.Atendimento;
using Dominio.Operacao;
using Contexto.Veiculos.Entidades;
using Dominio.Comum.Interfaces;

namespace Dominio.Veiculos.ObjetoValor
{
    /// <summary>
    /// Selectable list entry with an optional nested list of dependent entries; Visivel starts as
    /// true through the field initializer, so a new item is visible until a caller hides it.
    /// </summary>
    public class ItemSelecionavel
    {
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
        public bool Selected { get; set; }
        public string Text { get; set; }
        public string Value { get; set; }
        public string SecondValue { get; set; }

        public IEnumerable<ItemSelecionavel> Dependentes { get; set; }

        public Dominio.Comum.Enumeradores.TiposDependentes TipoDependente { get; set; }

        private bool _visivel = true;
    }

    /// <summary>
    /// Raw connection and ignition snapshot for one tracking unit; StatusModelo wraps it to derive
    /// its display values.
    /// </summary>
    [Serializable]
    public class StatusAtualizacao
    {
        public int CodigoAVL { get; set; }
        public int CodigoVeiculo { get; set; }
        public string Tecnologia { get; set; }
        public string NumeroSerie { get; set; }

        public string Motorista { get; set; }
        public string StatusIgnicao { get; set; }
        public string Conectado { get; set; }
    }

    [Serializable]
    public class StatusModelo
    {
        /// <summary>
        /// Stores the given snapshot without copying it; every getter below reads Status.Conectado
        /// or Status.StatusIgnicao, so a null status, or a null Conectado where .Equals is called
        /// on it, throws on first read.
        /// </summary>
        public StatusModelo(StatusAtualizacao status)
        {
            Status = status;
        }

        public StatusAtualizacao Status { get; set; }

        public string Avl { get { return Status.Conectado; } }

        /// <summary>
        /// Returns the raw StatusIgnicao only when Conectado is exactly "T"; any other connection
        /// value gives "0", so a disconnected unit never reports ignition here.
        /// </summary>
        public string Ignicao
        {
            get
            {
                string retorno = "0";

                if (Status.Conectado.Equals("T"))
                    retorno = Status.StatusIgnicao;

                return retorno;
            }
        }

        public string Conectado
        {
            get { return Status.Conectado.Equals("T") ? "Conectado" : "Desconectado"; }
        }

        /// <summary>
        /// A blank or null StatusIgnicao gives "Desconhecido"; "L" gives "Ligada" and any other
        /// non-blank value, not only "D", gives "Desligada". This differs from
        /// VeiculoItemGrid.Ignicao, which maps unknown codes to "Desconhecida".
        /// </summary>
        public string StatusIgnicao
        {
            get
            {
                string retorno = "Desconhecido";

                if (!string.IsNullOrWhiteSpace(Status.StatusIgnicao))
                    retorno = Status.StatusIgnicao.Equals("L") ? "Ligada" : "Desligada";

                return retorno;
            }
        }
    }

    /// <summary>
    /// Periodic position report for one vehicle; Latitude and Longitude are integers rather than
    /// degrees, unlike LocalidadeViewModel.
    /// </summary>
    public class TPontoPeriodico
    {
        public int CodigoAVL { get; set; }
        public int CodigoVeiculo { get; set; }
        public DateTime DataHora { get; set; }
        public string Identificador { get; set; }
        public int Latitude { get; set; }
        public string Logradouro { get; set; }
        public int Longitude { get; set; }
        public string NumeroSerie { get; set; }
        public string Placa { get; set; }
        public int SinalCelular { get; set; }
        public int SinalGPS { get; set; }
        public int Velocidade { get; set; }
        public double Hodometro { get; set; }
        public int Horimetro { get; set; }
        public string Parado { get; set; }
        public int Direcao { get; set; }
        public string Tipo { get; set; }
        public string Observacao { get; set; }
        public string Motorista { get; set; }
        public string InserirPeriodico { get; set; }
        public int CodigoUltimoPeriodico { get; set; }

        /// <summary>
        /// Formats DataHora as day/month/year with 24-hour time for display; the custom format
        /// string gives the same layout in any culture.
        /// </summary>
        public string DisplayUltimoPeriodico
        {
            get { return DataHora.ToString("dd/MM/yyyy HH:mm:ss"); }
        }

        /// <summary>
        /// Same instant packed as digits from year down to seconds, so these strings sort in the
        /// same order as the instants they encode.
        /// </summary>
        public string TimestampUltimoPeriodico
        {
            get { return DataHora.ToString("yyyyMMddHHmmss"); }
        }
    }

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
    }

    /// <summary>
    /// Maintenance state of one vehicle; the flag fields hold raw strings as read, and the nullable
    /// dates mark whether a maintenance period has started and ended.
    /// </summary>
    public class VeiculoEventoManutencao
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Identificador { get; set; }
        public string Placa { get; set; }
        public string Reserva { get; set; }
        public string Manutencao { get; set; }
        public DateTime? DataInicioManutencao { get; set; }
        public DateTime? DataFimManutencao { get; set; }
        public bool Alerta { get; set; }

        /// <summary>
        /// Whole days of a maintenance period that is still open: null once an end date exists or
        /// when there is no start date.
        /// </summary>
        public int? QuantidadeDias
        {
            get
            {
                // Today's midnight minus the full start instant, cast to int, which truncates.
                // Started at 15:00 two days ago: 2 days minus 15 hours is 1.375, so 1. Started
                // today after midnight gives a small negative fraction that truncates to 0.
                if (DataFimManutencao == null &&
                    DataInicioManutencao != null)

                    return (int)(DateTime.Now.Date - DataInicioManutencao.Value).TotalDays;

                return null;
            }
        }

        /// <summary>
        /// Only day and month of the end date, for a compact column; empty while the period is
        /// open.
        /// </summary>
        public string DataFormatada
        {
            get { return DataFimManutencao != null ? DataFimManutencao.Value.ToString("dd/MM") : string.Empty; }
        }
    }

    /// <summary>
    /// One row of the vehicle grid: registration and status fields plus read-only properties that
    /// turn raw codes from the base VeiculoPeriodico into labels and numbers.
    /// </summary>
    public class VeiculoItemGrid : VeiculoPeriodico
    {
        public string Identificador { get; set; }
        public string IdentificadorVeiculo { get { return Identificador; } }
        public string Placa { get; set; }
        public int TipoVeiculo { get; set; }
        public string Descricao { get; set; }
        public int CodigoEmpresa { get; set; }
        public string NumeroSerie { get; set; }
        public string Reserva { get; set; }
        public string Manutencao { get; set; }

        /// <summary>
        /// Only the exact string "T" shows "Oficina"; null, empty or any other value shows
        /// "Disponível".
        /// </summary>
        public string ManutencaoDisplay
        {
            get
            {
                if (!string.IsNullOrEmpty(Manutencao) && Manutencao.Equals("T"))
                {
                    return "Oficina";
                }
                else
                {
                    return "Disponível";
                }
            }
        }
        /// <summary>
        /// Derived from the inherited StatusIgnicao: "L" is "Ligada", "D" is "Desligada", and blank
        /// or any other code is "Desconhecida"; the setter stores nothing.
        /// </summary>
        public string Ignicao
        {
            get
            {
                // The blank check comes first so the .Equals calls below never run on a null
                // string.
                if (string.IsNullOrWhiteSpace(StatusIgnicao)) return "Desconhecida";
                return StatusIgnicao.Equals("L") ? "Ligada" : StatusIgnicao.Equals("D") ? "Desligada" : "Desconhecida";
            }
            set
            {
            }

        }

        /// <summary>
        /// Derived from the inherited Conectado flag: blank gives "Desconhecido", "T" gives
        /// "Conectado", anything else "Desconectado".
        /// </summary>
        public string VeiculoConectado
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Conectado)) return "Desconhecido";
              return Conectado.Equals("T") ? "Conectado" : "Desconectado";
            }
            set
            {
            }
        }
        /// <summary>
        /// Formats the inherited nullable DataHora as day/month/year with 24-hour time; with no
        /// value it formats DateTime.MinValue instead of returning an empty string.
        /// </summary>
        public string DataHoraUltimoPeriodico
        {
            get { return DataHora != null ? (String.Format("{0:dd/MM/yyyy HH:mm:ss}", DataHora.Value)) : (String.Format("{0:dd/MM/yyyy HH:mm:ss}", DateTime.MinValue)); }
            set
            {
            }

        }
        /// <summary>
        /// Milliseconds from the Unix epoch to DataHora, or 0 with no value. DateTime subtraction
        /// ignores Kind, so DataHora is measured as if it were UTC: one day after the epoch gives
        /// 86,400,000.
        /// </summary>
        public double DataHoraTimeStamp
        {
            get { return DataHora != null ? (DataHora.Value - dateTimeStamp).TotalMilliseconds : 0; }
            set
            {
            }
        }

        /// <summary>
        /// "identifier - description" of the line from InfoOperacao, or an empty string when the
        /// vehicle has no current line info.
        /// </summary>
        public string IdentificadorLinha { get { return ((InfoOperacao != null) ? (InfoOperacao.IdentificadorLinha + " - " + InfoOperacao.DescricaoLinha) : string.Empty); } }
        /// <summary>
        /// -1 marks a vehicle without InfoOperacao, so a caller can tell "no line" from a real line
        /// code.
        /// </summary>
        public int CodigoLinha { get { return ((InfoOperacao != null) ? (InfoOperacao.CodigoLinha) : -1); } }
        public string Motorista { get; set; }
        public int QuantidadeAlarmesPendentes { get; set; }
        public int CodigoOperacao { get; set; }
        public string DescricaoOperacao { get; set; }
        public Dominio.Operacao.ObjetoValor.LinhaTabelaAtualInfo InfoOperacao { get; set; }

        /* GRUPO CONTROLE */
        public int CodigoGrupoControle { get; set; }
        public string DescricaoGrupoControle { get; set; }
        public List<GrupoControle> GrupoControle { get; set; }

        #region [Propriedades de Suporte(Visualização)]

        private bool isVisivel = true;
        /// <summary>
        /// Unix epoch shared by every instance as the base for DataHoraTimeStamp; it is never
        /// reassigned.
        /// </summary>
        private static DateTime dateTimeStamp = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);



        public bool Visivel
        {
            get
            {
                return isVisivel;
            }
            set
            {
                isVisivel = value;
            }
        }
        #endregion

        public bool? VeiculoRemovido { get; set; }

        public string DVR { get; set; }
    }

    /// <summary>
    /// Extends VeiculoRastreamentoGeral with the line the vehicle is on now, as a code and
    /// description and as the full InfoOperacao object.
    /// </summary>
    public class VeiculoLinha : VeiculoRastreamentoGeral
    {
        #region [Propriedades Implementadas]
        public int CodigoLinhaAtual { get; set; }
        public string DescricaoLinhaAtual { get; set; }
        public Dominio.Operacao.ObjetoValor.LinhaTabelaAtualInfo InfoOperacao { get; set; }
        #endregion
    }

    public class VeiculoManutencao
    {
        public int CodigoVeiculo { get; set; }
        public string Manutencao { get; set; }
        public string Reserva { get; set; }
    }


    [Serializable]
    public class LinhaDE
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
        public int CodigoVeiculo { get; set; }
    }

    /// <summary>
    /// Historic tracking record extended with the fields that PeriodicoModelo reads for display;
    /// Latitude, Longitude and Velocidade come from RastreamentoHistorico.
    /// </summary>
    [Serializable]
    public class PeriodicoAtualizacao : RastreamentoHistorico
    {
        public DateTime? DataHoraHistorico { get; set; }
        public string Motorista { get; set; }
        public int Direcao { get; set; }
        public double? Hodometro { get; set; }
        public int Horimetro { get; set; }
        public string Logradouro { get; set; }
        public string Observacao { get; set; }
        public string Tipo { get; set; }
    }

    [Serializable]
    public class NovaOperacaoVeiculo
    {
        public int CodigoVeiculo { get; set; }
        public int CodigoOperacao { get; set; }
        public string DescricaoOperacao { get; set; }
    }

    public class OperacaoVeiculoAlarmePendentes
    {
        public int CodigoVeiculo { get; set; }
        public int CodigoOperacao { get; set; }
        public int? NivelAcesso { get; set; }
        public int TotalAlarmesPendentes { get; set; }
    }

    [Serializable]
    public class PacoteEvento
    {
        public int Codigo { get; set; }
        public TipoPacoteEventoUsuario Tipo { get; set; }
        public string Objeto { get; set; }
        public int CodigoAlarme { get; set; }
    }

    /// <summary>
    /// One stored position with nullable sensor readings; Posicao converts its integer coordinates
    /// to degrees when first read.
    /// </summary>
    public class HistoricoPonto
    {
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }
        public DateTime? DataHora { get; set; }
        public DateTime? DataHoraGMT { get; set; }
        public int? Longitude { get; set; }
        public int? Latitude { get; set; }
        public int? Velocidade { get; set; }
        public int? SinalCelular { get; set; }
        public int? SinalGps { get; set; }
        public int CodigoPendencia { get; set; }
        public string Parado { get; set; }
        public int CodigoDispositivo { get; set; }
        public int? Frenagem { get; set; }
        public int? GiroMotor { get; set; }
        public float? Temperatura { get; set; }
        public TimeSpan? TempoMovimento { get; set; }
        public string Chuva { get; set; }
        public string AbriuPorta { get; set; }
        public string FechouPorta { get; set; }
        public string Motorista { get; set; }
        public double? Hodometro { get; set; }
        public double? HodometroSobra { get; set; }

        /// <summary>
        /// Cache for Posicao, built on first access and then returned as is, so later changes to
        /// Latitude or Longitude do not show in Posicao.
        /// </summary>
        private Area.Comum.Util.Posicao _posicao;
        public Area.Comum.Util.Posicao Posicao
        {
            get
            {
                // Divides by 1,000,000 to turn millionths of a degree into degrees, so -23550000
                // becomes -23.55. Latitude and Longitude must both have values, since
                // Nullable.Value throws InvalidOperationException when empty.
                if (_posicao == null)
                    _posicao = new Area.Comum.Util.Posicao((this.Latitude.Value) / 1000000.0, (this.Longitude.Value) / 1000000.0);

                return _posicao;

            }
        }
    }

  
    /// <summary>
    /// Adds four integer tolerances to LinhaEnlace, one per direction for early and late arrival
    /// and departure.
    /// </summary>
    [Serializable]
    public class LinhaEnlaceOP : LinhaEnlace
    {
        #region Propriedades
        public int ToleranciaChegadaAdiantadaInt { get; set; }

        public int ToleranciaChegadaAtrasadaInt { get; set; }

        public int ToleranciaSaidaAdiantadaInt { get; set; }

        public int ToleranciaSaidaAtrasadaInt { get; set; }
        #endregion
    }

    /// <summary>
    /// A terminal of a scheduled line with its bus stops; the getters compare planned against
    /// actual arrival and departure times. Every comparison that needs an actual time returns 0 or
    /// an empty string until that time exists, and the *String properties use ToLongTimeString, so
    /// their layout follows the current culture.
    /// </summary>
    [Serializable]
    public class LinhaTerminalOP : LinhaTerminal
    {
        #region Propriedades Herdadas
        public ICollection<PontoOnibusOP> PontosOnibusTR { get; set; }
        public int DistanciaTotalEtinerario { get; set; }
             
        /// <summary>
        /// True when the inherited arrival is flagged as early or late; SaidaErro does the same for
        /// departure.
        /// </summary>
        public bool ChegadaErro
        {
            get
            {
                return ChegadaAdiantada.ToBool() || ChegadaAtrasada.ToBool() ? true : false;
            }
        }

        public string ChegadaPrevistaString
        {
            get
            {
                return ChegadaPrevista.ToLongTimeString();
            }
        }

        public string ChegadaRealizadaString
        {
            get
            {
                string retorno = string.Empty;

                if (!ChegadaRealizada.IsNull())
                    retorno = ChegadaRealizada.Value.ToLongTimeString();


                return retorno;
            }
        }

        /// <summary>
        /// Signed minutes of arrival versus plan, rounded by Math.Round's default ties-to-even
        /// rule: actual 10:07:40 against planned 10:05:00 is 2.67, so 3, positive when late and
        /// negative when early; exactly 2.5 minutes rounds to 2. SaidaTotalMinutes applies the same
        /// rule to departure.
        /// </summary>
        public int ChegadaTotalMinutes
        {
            get
            {
                int retorno = 0;

                if (!ChegadaRealizada.IsNull())
                {
                    TimeSpan diff = (ChegadaRealizada.Value - ChegadaPrevista);
                    retorno = (int)Math.Round(diff.TotalMinutes);

                }
                return retorno;
            }
        }


        /// <summary>
        /// Absolute size of the same arrival difference in milliseconds, so early and late look
        /// alike here; the sign is only in ChegadaTotalMinutes. DiffSaida mirrors this for
        /// departure.
        /// </summary>
        public double DiffChegada
        {
            get
            {
                double retorno = 0;

                if (!ChegadaRealizada.IsNull())
                {
                    TimeSpan diff = (ChegadaRealizada.Value - ChegadaPrevista);
                    retorno = Math.Abs(diff.TotalMilliseconds);
                }
                return retorno;
            }
        }

        public bool SaidaErro
        {
            get
            {
                return SaidaAdiantada.ToBool() || SaidaAtrasada.ToBool() ? true : false;
            }
        }

        public string SaidaPrevistaString
        {
            get
            {
                return SaidaPrevista.ToLongTimeString();
            }
        }

        public string SaidaRealizadaString
        {
            get
            {
                string retorno = string.Empty;

                if (!SaidaRealizada.IsNull())
                    retorno = SaidaRealizada.Value.ToLongTimeString();


                return retorno;
            }
        }

        public int SaidaTotalMinutes
        {
            get
            {
                int retorno = 0;

                if (!SaidaRealizada.IsNull())
                {
                    TimeSpan diff = (SaidaRealizada.Value - SaidaPrevista);
                    retorno = (int)Math.Round(diff.TotalMinutes);

                }
                return retorno;
            }
        }

        public double DiffSaida
        {
            get
            {
                double retorno = 0;

                if (!SaidaRealizada.IsNull())
                {
                    TimeSpan diff = (SaidaRealizada.Value - SaidaPrevista);
                    retorno = Math.Abs(diff.TotalMilliseconds);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Milliseconds between actual arrival and actual departure, as an absolute value, so a
        /// departure recorded before the arrival still gives a positive dwell; 0 until both times
        /// exist.
        /// </summary>
        public double TempoPermanencia
        {
            get
            {
                double retorno = 0;

                if (!ChegadaRealizada.IsNull() && !SaidaRealizada.IsNull())
                {
                    TimeSpan diff = (SaidaRealizada.Value - ChegadaRealizada.Value);
                    retorno = Math.Abs(diff.TotalMilliseconds);
                }
                return retorno;
            }
        }

        public LinhaEnlaceOP LinhaEnlace { get; set; }

        public List<PontoOnibusTR> PontosOnibus { get; set; }
        #endregion
    }

    public class ListaJustificativas
    {
        public List<Justificativas> Justificativas { get; set; }
        public List<Justificativas> JustificativasInvalidacao { get; set; }
    }

    public class LocalidadeViewModel
    {
        public string Descricao { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public List<Posicao> Coordenadas { get; set; }
    }

    public class AreaViewModel
    {
        public List<Posicao> Coordenadas { get; set; }
    }

    public class PassagemViewModel
    {
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
        public AreaViewModel Coordenadas { get; set; }
    }

    public class MotoristaEvento
    {
        #region Propriedades

        public int Codigo { get; set; }

        public string Nome { get; set; }

        public string CodigoMotorista { get; set; }

        public int CodigoVeiculo { get; set; }

        public string Matricula { get; set; }

        #endregion
    }

    public class NovoAlarme
    {
        public int CodigoVeiculo { get; set; }
        public int CodigoAVL { get; set; }
        public int CodigoOperacao { get; set; }
        public string Prioridade { get; set; }
        public int NivelAcesso { get; set; }
        public int Alarmes_Novos { get; set; }
        public int Alarmes_Tratados { get; set; }
        public int Alarmes_Finalizados { get; set; }
        public AvisoNovosAlarmes[] ListaDeAlarmesFinalizados { get; set; }
        public Alarme[] ListaDeAlarmesNovos { get; set; }
    }

    /// <summary>
    /// Read-only view of a PeriodicoAtualizacao for display; every getter reads the wrapped object,
    /// so it must not be null.
    /// </summary>
    [Serializable]
    public class PeriodicoModelo
    {
        public PeriodicoModelo(PeriodicoAtualizacao periodico)
        {
            Periodico = periodico;
        }

        private PeriodicoAtualizacao Periodico { get; set; }

        /// <summary>
        /// Latitude and Longitude are stored in millionths of a degree: -46633000 becomes -46.633.
        /// Both must have values or Nullable.Value throws.
        /// </summary>
        public double Latitude { get { return (Periodico.Latitude.Value) / 1000000.0; } }
        public double Longitude { get { return (Periodico.Longitude.Value) / 1000000.0; } }
     
        public string DataHoraDisplay  { get{return Periodico.DataHoraHistorico.Value.ToString("dd/MM/yyyy HH:mm:ss"); }  }
        public DateTime DataHora  { get {return Periodico.DataHoraHistorico.Value; }  }

        /// <summary>
        /// Milliseconds from the Unix epoch to DataHoraHistorico; like the other getters here it
        /// needs DataHoraHistorico to have a value, and Kind is ignored, so the time counts as UTC.
        /// </summary>
        public double DataHoraTimeStamp { get { DateTime dateTimeStamp = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc); TimeSpan t = Periodico.DataHoraHistorico.Value - dateTimeStamp; return t.TotalMilliseconds; } }
        public int? Velocidade { get { return Periodico.Velocidade; } }
        public string Motorista { get { return Periodico.Motorista; } }
    }

    /// <summary>
    /// Current position of a vehicle on a line, with progress, speed, arrival forecast and schedule
    /// deviation. Plain properties hold the inputs, the Efetuar* methods fill the derived fields,
    /// and the string properties format them with two decimals.
    /// </summary>
    [Serializable]
    public class PosicaoOP : Posicao
    {
        #region Construtores

        /// <summary>
        /// Starts with no deviation and an empty terminal list, so callers can read
        /// TerminaisEmInconformidadePlanejamento before EfetuarCalculoInconformidadeEntreEnlaces
        /// runs.
        /// </summary>
        public PosicaoOP()
        {
            InconformidadeDePlanejamento = false;
            TerminaisEmInconformidadePlanejamento = new List<LinhaTerminalOP>();
        }

        #endregion

        #region Propriedades
        public DateTime DataHora { get; set; }
        public DateTime? DataHoraSaida { get; set; }

        public DateTime? PrevisaoChegada { get; set; }
        public bool InconformidadeChegada { get; set; }

        public int CodigoPontoOnibus { get; set; }
        public int CodigoRegistroTerminal { get; set; }

        /// <summary>
        /// Input to EfetuarCalculos: the code takes its complement to 100 as the share of the route
        /// done, and a negative value leaves all distance results unset.
        /// </summary>
        public double DistanciaPercentualBus { get; set; }

        private double _distanciaPercentual;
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
                return DistanciaPercentual.ToString("F");
            }
        }
        double _distanciaPercorridaMetros;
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
                return DistanciaPercorridaMetros.ToString("F");
            }
        }

        double _distanciaPercorridaKM;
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
                return DistanciaPercorridaKM.ToString("F");
            }
        }

        /// <summary>
        /// A division in EfetuarCalculos can yield infinity or NaN when no time has passed; the
        /// getter shows those as 0 so Velocidade never formats them.
        /// </summary>
        double _velocidadeMedia;
        public double VelocidadeMedia
        {
            get
            {
                if (Double.IsInfinity(_velocidadeMedia) || Double.IsNaN(_velocidadeMedia)) return 0;
                return _velocidadeMedia;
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
                return VelocidadeMedia.ToString("F");
            }
        }

        #endregion

        #region Métodos Privado

        /// <summary>
        /// Fills percent, metres, kilometres and average speed from the route length and the
        /// departure time; the results go straight to the backing fields. A call with a null
        /// departure updates the distances but keeps any earlier speed and DataHoraSaida.
        /// </summary>
        public void EfetuarCalculos(int distanciaTotalMetros, DateTime? dataHoraSaida)
        {
            if (DistanciaPercentualBus >= 0)
            {
                // With DistanciaPercentualBus 25 and a route of 8000 m: percent is 75, metres are
                // 8000 × 75 / 100 = 6000 and kilometres 6.
                _distanciaPercentual = 100 - DistanciaPercentualBus;
                _distanciaPercorridaMetros = (distanciaTotalMetros * _distanciaPercentual) / 100;
                _distanciaPercorridaKM = (_distanciaPercorridaMetros / 1000);

                if (!dataHoraSaida.IsNull())
                {
                    this.DataHoraSaida = dataHoraSaida;
                    // Distance in metres divided by the seconds from departure to DataHora. For
                    // 6000 m over 1200 s that is 5 m/s, times 3.6 gives 18 km/h. Equal times give
                    // 0 seconds, so infinity or NaN, which the VelocidadeMedia getter turns into
                    // 0.
                    double velMetrosPs = (_distanciaPercorridaMetros / (DataHora - dataHoraSaida.Value).TotalSeconds);
                    //m/s para Kmh
                    this._velocidadeMedia = velMetrosPs * 3.6;
                }
            }
        }

        /// <summary>
        /// With a forecast present, stores how far it is from the planned arrival and how long
        /// until it from DataHora. Forecast 10:12 against planned 10:05 gives DiffPrevisao 420,000
        /// ms and PrevisaoTotalMinutos 7, rounded with ties to even. Without a forecast but with a
        /// departure, ChegaEm becomes the planned trip length; with neither, nothing changes.
        /// </summary>
        public void EfetuarCalculoPrevicaoChegada(DateTime chegadaPrevista, DateTime? dataHoraSaida)
        {
            if (!PrevisaoChegada.IsNull())
            {
                TimeSpan diffPrevisao = (PrevisaoChegada.Value - chegadaPrevista);
                this.DiffPrevisao = Math.Abs(diffPrevisao.TotalMilliseconds);
                this.PrevisaoTotalMinutos = (int)Math.Round(diffPrevisao.TotalMinutes);

                // Absolute value, so a forecast that is already behind DataHora still gives a
                // positive remaining time.
                TimeSpan ChegaEm = (PrevisaoChegada.Value - DataHora);
                this.ChegaEm = Math.Abs(ChegaEm.TotalMilliseconds);

            }
            else if (!dataHoraSaida.IsNull())
                this.ChegaEm = Math.Abs((chegadaPrevista - dataHoraSaida.Value).TotalMilliseconds);
        }

        /// <summary>
        /// Verifica se o veículo está adiantado para uma sequencia de linha superior
        /// </summary>
        public void EfetuarCalculoInconformidadeEntreEnlaces(List<LinhaTerminalOP> _terminais, LinhaTerminalOP termVigenteInicio, LinhaTerminalOP termVigenteFim)
        {
            // Sorting by Codigo lets the search below treat terminals as a sequence: "last" and
            // "first" and the code range rely on this order. The list must not be empty, since
            // terminais.Last() below throws on an empty list.
            var terminais = _terminais.OrderBy(t => t.Codigo).ToList();
            // The reference time is the clock by default and becomes HorasCorrigida of the current
            // operation when that operation is found in HelperOperacoes.Operacoes.
            var dataComparacao = DateTime.Now;



            if (termVigenteInicio != null && HelperOperacoes.Operacoes.Count > 0)
            {
                Contexto.Veiculos.Entidades.Operacoes operacaoAtual = HelperOperacoes.Operacoes.FirstOrDefault(o => o.Codigo == termVigenteInicio.CodigoOperacao);

                if (operacaoAtual != null)
                {
                    dataComparacao = operacaoAtual.HorasCorrigida;
                }
            }

            // Last terminal in code order whose planned arrival has passed the reference time and
            // is later than the planned arrival of the current end terminal: the bus should
            // already be past the leg it is on.
            var terminalPrevistoAtual = termVigenteFim == null ? null : terminais.LastOrDefault(t => (t.ChegadaPrevista <= dataComparacao &&
                                                                      t.ChegadaPrevista > termVigenteFim.ChegadaPrevista));

            // First terminal still ahead of the reference time; when all planned arrivals have
            // passed it falls back to the last terminal, so this is never null.
            var terminalPrevistoProximo = terminais.FirstOrDefault(t => (t.ChegadaPrevista > dataComparacao) )
                                          ?? terminais.Last();
                                        
            // Since the next terminal is never null, a deviation exists exactly when a passed
            // later terminal was found and both current terminals were given.
            InconformidadeDePlanejamento = (terminalPrevistoAtual != null &&
                                           termVigenteFim != null &&
                                           termVigenteInicio != null &&
                                           terminalPrevistoProximo != null
                                           );

            if (InconformidadeDePlanejamento)
            {
                // A reference time more than one day past the start terminal's planned arrival is
                // treated as no deviation, and the result is reset.
                if ((dataComparacao - termVigenteInicio.ChegadaPrevista).TotalDays > 1)
                {
                    TemMaisTerminais = false;
                    TerminaisEmInconformidadePlanejamento = new List<LinhaTerminalOP>();
                    InconformidadeDePlanejamento = false;
                }
                else
                {
                    // Terminals from the current end terminal up to the next planned one, both
                    // ends included, by code. With codes 4 to 10 in range that is 7 terminals.
                    var terminaisNaoRealizados = terminais.Where(t => t.Codigo >= termVigenteFim.Codigo && t.Codigo <= terminalPrevistoProximo.Codigo).ToList();

                    // Keeps at most five of them; with the 7 above, 5 are kept and
                    // TemMaisTerminais becomes true so the view can show that more exist.
                    TerminaisEmInconformidadePlanejamento = terminaisNaoRealizados.Take(5).ToList();

                    TemMaisTerminais = terminaisNaoRealizados.Count > TerminaisEmInconformidadePlanejamento.Count;
                }
            }
            else
            {
                // A fresh empty list replaces any result from an earlier call, so a reused
                // instance does not keep stale terminals.
                TemMaisTerminais = false;
                TerminaisEmInconformidadePlanejamento = new List<LinhaTerminalOP>();
            }
        }

        #endregion

        #region Propriedades de representação
        public string DataAtualizacao
        {
            get
            {
                return DataHora.ToLongTimeString();
            }
        }

        public string DataAtualizacaoMin
        {
            get
            {
                return DataHora.ToString("dd/MM/yyyy HH:mm:ss");
            }
        }

        /// <summary>
        /// Long-time text of the forecast, or empty when there is none; like DataAtualizacao it
        /// follows the current culture.
        /// </summary>
        public string Previsao
        {
            get
            {
                string retorno = string.Empty;
                if (!PrevisaoChegada.IsNull())
                    retorno = PrevisaoChegada.Value.ToLongTimeString();
                return retorno;
            }
        }

        /// <summary>
        /// These results stay at their defaults until EfetuarCalculoPrevicaoChegada assigns them.
        /// </summary>
        public int PrevisaoTotalMinutos { get; set; }
        public double DiffPrevisao { get; set; }
        public double ChegaEm { get; set; }

        public bool InconformidadeDePlanejamento { get; set; }

        public List<LinhaTerminalOP> TerminaisEmInconformidadePlanejamento { get; set; }

        public bool TemMaisTerminais { get; set; }


        #endregion

    }

    [Serializable]
    public class PontoOnibusOP
    {
        public int Codigo { get; set; }
        public Guid Guid { get; set; }
        public string Descricao { get; set; }

        public double DistanciaPercentual { get; set; }
        public double Distancia { get; set; }

        public virtual List<PontosOnibusCoordenadas> Coordenadas { get; set; }
      
    }

    /// <summary>
    /// Passage of a bus at one stop, as tracked; Status is derived from which of the two timestamps
    /// has been filled.
    /// </summary>
    [Serializable]
    public class PontoOnibusTR
    {
        public int Codigo { get; set; }
        public double DistanciaPercentual { get; set; }
        public DateTime DataHoraRealizadaParada { get; set; }
        public DateTime DataHoraRealizadaPassagem { get; set; }
        public int CodigoLinhaTerminal { get; set; }
        public int CodigoLinhaTabela { get; set; }
        public int CodigoLinhaEnlacePtoOnibus { get; set; }

        /// <summary>
        /// A stop time after DateTime.MinValue is Realizado and wins over a pass time; only a pass
        /// time gives Suprimido; neither gives NaoRealizado. The setter stores nothing.
        /// </summary>
        public StatusPontoOnibusAtivo Status
        {
            get
            {

                if (DataHoraRealizadaParada > DateTime.MinValue)
                {
                    return StatusPontoOnibusAtivo.Realizado;
                }
                else if (DataHoraRealizadaPassagem > DateTime.MinValue)
                {
                    return StatusPontoOnibusAtivo.Suprimido;
                }
                else
                {
                    return StatusPontoOnibusAtivo.NaoRealizado;
                }

            }
            set
            {
            }
        }

        public int Porcentagem
        {
            get
            {
                // Complement to 100 of DistanciaPercentual; Convert.ToInt32 rounds to the nearest
                // integer with ties to even, so 30.5 gives 30 and the result is 70, while 30.6
                // gives 31 and 69.
                return 100 - Convert.ToInt32(DistanciaPercentual);
            }
            set
            {
            }
        }

        public string Descricao { get; set; }
    }

    [Serializable]
    public class PontosOnibusCoordenadas
    {
        public int Codigo { get; set; }
        public int CodigoForma { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public int Sequencia { get; set; }
        public string Descricao { get; set; }
        public int CodigoGrupoEntidade { get; set; }
        public int CodigoPonto { get; set; }
        public int Tipo { get; set; }
        public int Raio { get; set; }
        public List<Coordenada> Coordenadas { get; set; }
    }

    /// <summary>
    /// Result of handling a vehicle alarm: whether it worked and an untyped payload.
    /// </summary>
    public class RespostaTratamentoAlarmeVeic
    {
        public object Objeto { get; set; }
        public bool Sucesso { get; set; }
    }

    /// <summary>
    /// Classe de representação para permissões de Controle de Passagem no posto.
    /// Chave é o usuário objeto do filtro, valor é o grupo de controle controlado pelo posto logado
    /// Ex.:    permissoes = {"USR0001": "PORTARIA_CENTRO", "USR0002": "CENTRO"};
    /// </summary>
    public class PermissoesControlePassagem
    {
        public Dictionary<string, string> permissoes { get; set; }
    }

}
