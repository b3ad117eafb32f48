/*
 * Extends Fcv with the in-service view of a record: current and next link resolved from
 * TerminaisTR, a position whose nonconformities are recalculated from them, and the status and
 * substate classification built on those results. CodigoEnlaceVigente and CodigoProximoTerminal
 * drive the lookups of EnlaceAtual and ProximoEnlace. PosicaoAtual needs both links, and the
 * arrival-forecast and planned-link checks read PosicaoAtual. Status chooses among finished,
 * active and inactive. The Estado properties return one substate by priority, and the Lista
 * properties return every substate that applies. Several getters cache derived lists in private
 * fields, and some rebuild them only while they are empty.
 */
using Dominio.Operacao.Enumeradores;
using InfraEstrutura;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class FcvOP : Fcv
    {
        public bool LinhaAtiva { get; set; }
        public string Guid { get; set; }
        /// <summary>
        /// Code of the next link. ProximoEnlace is looked up in TerminaisTR by this value.
        /// </summary>
        public int CodigoProximoTerminal { get; set; }
        public int CodigoTerminalDentro { get; set; }
        /// <summary>
        /// Source list for the link lookups, position calculation, entity group codes and origin
        /// lines.
        /// </summary>
        public ICollection<LinhaTerminalOP> TerminaisTR { get; set; }

        /// <summary>
        /// Shallow copy: TerminaisTR, the cached links, the position and the lists are shared with
        /// the original.
        /// </summary>
        public FcvOP Clone()
        {
            return (FcvOP)this.MemberwiseClone();
        }

        private int _codigoEnlaceVigente;
        public int CodigoEnlaceVigente
        {
            get { return _codigoEnlaceVigente; }
            set
            {
                // MudouEnlace reflects only the most recent assignment. For example, setting 10
                // and then 12 gives true, and setting 12 again gives false.
                if (value != _codigoEnlaceVigente)
                    MudouEnlace = true;
                else
                    MudouEnlace = false;

                _codigoEnlaceVigente = value;
            }
        }

        public bool MudouEnlace { get; set; }

        private LinhaTerminalOP _enlaceAtual = null;
        public LinhaTerminalOP EnlaceAtual
        {
            get
            {
                // The link is looked up again only when a code is set and nothing is cached yet,
                // or when the cached link's Codigo no longer matches. If TerminaisTR is null or
                // empty, the cached value is returned as is. A code with no matching terminal
                // yields null.
                if(TerminaisTR != null && TerminaisTR.Count > 0)
                    if((CodigoEnlaceVigente > 0 && _enlaceAtual == null) || (_enlaceAtual != null && CodigoEnlaceVigente != _enlaceAtual.Codigo))
                        _enlaceAtual = TerminaisTR.FirstOrDefault(t => t.Codigo.Equals(CodigoEnlaceVigente));

                return _enlaceAtual;
            }
            set { _enlaceAtual = value; }
        }

        private LinhaTerminalOP _proximoEnlace = null;
        public LinhaTerminalOP ProximoEnlace
        {
            get
            {
                // Same lookup rule as EnlaceAtual, but keyed by CodigoProximoTerminal.
                if (TerminaisTR != null && TerminaisTR.Count > 0)
                    if ((CodigoProximoTerminal > 0 && _proximoEnlace == null) || (_proximoEnlace != null && CodigoProximoTerminal != _proximoEnlace.Codigo))
                        _proximoEnlace = TerminaisTR.FirstOrDefault(t => t.Codigo.Equals(CodigoProximoTerminal));

                return _proximoEnlace;
            }
            set { _proximoEnlace = value; }
        }

        private PosicaoOP _posicaoAtual = null;
        public PosicaoOP PosicaoAtual
        {
            get
            {
                // When both links and TerminaisTR are available, the nonconformity calculation
                // reruns on every read, on the existing position or on a new one. Otherwise the
                // stored position, possibly null, is returned without recalculation.
                if(_posicaoAtual != null && EnlaceAtual != null && ProximoEnlace != null && TerminaisTR != null)
                {
                    _posicaoAtual.EfetuarCalculoInconformidadeEntreEnlaces(TerminaisTR.ToList(), EnlaceAtual, ProximoEnlace);
                }
                else if(EnlaceAtual != null && ProximoEnlace != null && TerminaisTR != null)
                {
                    _posicaoAtual = new PosicaoOP();
                    _posicaoAtual.EfetuarCalculoInconformidadeEntreEnlaces(TerminaisTR.ToList(), EnlaceAtual, ProximoEnlace);                    
                }

                return _posicaoAtual;
            }
            set { _posicaoAtual = value; }
        }


        public int CodigoTipoVeiculo { get; set; }

        private List<int> _codigosTerminaisTR = null;
        public List<int> CodigosTerminaisTR
        {
            get
            {
                // Distinct CodigoGrupoEntidade values, cached once non-empty and rebuilt while
                // empty. The result is never null.
                if ((_codigosTerminaisTR == null || (_codigosTerminaisTR != null && _codigosTerminaisTR.Count == 0)) && (TerminaisTR != null && TerminaisTR.Count > 0))
                {
                    _codigosTerminaisTR = TerminaisTR.Select(t => t.CodigoGrupoEntidade).Distinct().ToList();
                }

                if (_codigosTerminaisTR == null)
                {
                    _codigosTerminaisTR = new List<int>();
                }

                return _codigosTerminaisTR;
            }
            set { _codigosTerminaisTR = value; }
        }

        private List<int> _listaCodigosOperacao = null;
        public List<int> ListaCodigosOperacao
        {
            get { return _listaCodigosOperacao; }
            set { _listaCodigosOperacao = value; }
        }

        public List<Contexto.Operacao.Entidades.Operacoes> ListaOperacoes { get; set; }

        private List<int> _linhasOrigemFCV = null;
        public List<int> LinhasOrigemFCV
        {
            get 
            {
                // Computed once while null and not deduplicated. It stays null when there are no
                // terminals.
                if(_linhasOrigemFCV == null && TerminaisTR != null && TerminaisTR.Count > 0)
                    _linhasOrigemFCV = TerminaisTR.Where(t => t.CodigoLinha.HasValue).Select(t => t.CodigoLinha.Value).ToList();

                return _linhasOrigemFCV; 
            }
            set { _linhasOrigemFCV = value; }
        }

        public bool InconformidadeEnlaceAtual
        {
            get
            {
                // True when any of the four arrival or departure early/late flags of the current
                // link is set.
                if(EnlaceAtual != null)
                    return (EnlaceAtual.ChegadaAtrasada.ToBool() || EnlaceAtual.ChegadaAdiantada.ToBool() || EnlaceAtual.SaidaAtrasada.ToBool() || EnlaceAtual.SaidaAdiantada.ToBool());

                return false;
            }
        }

        public bool InconformidadePrevisaoChegada
        {
            get
            {
                // Reading PosicaoAtual here triggers its recalculation. The flag also requires
                // that the current link's departure has actually happened.
                if (EnlaceAtual != null && PosicaoAtual != null)
                    return !EnlaceAtual.SaidaRealizada.IsNull() && PosicaoAtual.InconformidadeChegada;

                return false;
            }
        }

        public bool InconformidadeNaoExecutada
        {
            get
            {
                if (TerminaisTR != null && TerminaisTR.Count() > 0) 
                { 
                    // Not executed: DataExecucao equals today's midnight exactly, the earliest
                    // planned departure has passed, there is no activation or finish, and the
                    // start is missing or more than 4 hours ago. At 10:00, a start at 05:30
                    // qualifies.
                    return DataExecucao == DateTime.Today 
                        && TerminaisTR.OrderBy(o => o.SaidaPrevista).First().SaidaPrevista <= DateTime.Now 
                        && Ativacao == null
                        && (DataHoraInicio == null || (DataHoraInicio != null && DataHoraInicio < DateTime.Now.AddHours(-4)))
                        && DataHoraFimRealizado == null;
                }

                return false;
            }
        }

        public bool InconformidadeNaoIniciada
        {
            get
            {
                if (TerminaisTR != null && TerminaisTR.Count() > 0) 
                { 
                    // Not started differs only in that the start lies within the last 4 hours and
                    // before now. At 10:00, a start at 07:00 qualifies, so this state and
                    // NaoExecutada never both hold.
                    return DataExecucao == DateTime.Today 
                        && TerminaisTR.OrderBy(o => o.SaidaPrevista).First().SaidaPrevista <= DateTime.Now
                        && Ativacao == null
                        && DataHoraInicio != null
                        && DataHoraInicio >= DateTime.Now.AddHours(-4)
                        && DataHoraInicio < DateTime.Now
                        && DataHoraFimRealizado == null;
                }

                return false;
            }
        }

        public bool DentroTerminal { get; set; }
        public bool PainelInfoDentroTerminal { get; set; }

        public StatusFCV Status
        {
            get
            {
                // A finish time takes precedence over activation, so a finished record is never
                // reported as active.
                if (!this.DataHoraFimRealizado.IsNull()) //Finalizada
                {
                    return StatusFCV.Finalizada;
                }
                else
                    if (!this.Ativacao.IsNull()) //Ativa...
                    {
                        return StatusFCV.Ativa;
                    }
                    else
                    {
                        return StatusFCV.Inativa;
                    }
            }
        }

        public EstadosFCVInativa EstadoInativa
        {
            get
            {
                // NaoExecutada is checked before NaoIniciada, and InativaSemRestricao applies when
                // neither holds.
                if (this.InconformidadeNaoExecutada)
                    return EstadosFCVInativa.NaoExecutada;
                else if (this.InconformidadeNaoIniciada)
                    return EstadosFCVInativa.NaoIniciada;
                else
                    return EstadosFCVInativa.InativaSemRestricao;
            }
        }

        public EstadosFCVAtiva EstadoAtiva
        {            
            get
            {                
                // Priority order: arrival forecast, planned link, current link, inactive line,
                // then no restriction. The forecast is late only when PrevisaoChegada is after the
                // next link's ChegadaPrevista and PrevisaoTotalMinutos is positive. Any other
                // case, including a missing forecast, counts as early.
                if (this.InconformidadePrevisaoChegada)
                {
                    if (PosicaoAtual.PrevisaoChegada.HasValue && ProximoEnlace != null && PosicaoAtual.PrevisaoChegada.Value > ProximoEnlace.ChegadaPrevista && PosicaoAtual.PrevisaoTotalMinutos > 0)
                        return EstadosFCVAtiva.InconformidadePrevisaoChegadaAtrasada;
                    else
                        return EstadosFCVAtiva.InconformidadePrevisaoChegadaAdiantada;
                }
                else
                if (this.InconformidadeEnlacePlanejado)
                {
                    return EstadosFCVAtiva.InconformidadeEnlacePlanejado;
                }
                else
                if (this.InconformidadeEnlaceAtual)
                {
                    return EstadosFCVAtiva.InconformidadeEnlaceVigente;
                }
                else
                if (!LinhaAtiva)
                {
                    return EstadosFCVAtiva.AguardandoHistorico;
                }
                else
                    return EstadosFCVAtiva.AtivaSemRestricao;
            }
        }

        public List<EstadosFCVAtiva> ListaEstadoAtiva
        {
            get 
            {
                // Collects every applicable state instead of the single highest-priority one. The
                // order here differs from EstadoAtiva, and AtivaSemRestricao is added only when
                // nothing else applies.
                var list = new List<EstadosFCVAtiva>();

                if (this.InconformidadeEnlacePlanejado)
                    list.Add(EstadosFCVAtiva.InconformidadeEnlacePlanejado);

                if (this.InconformidadeEnlaceAtual)
                    list.Add(EstadosFCVAtiva.InconformidadeEnlaceVigente);

                if (this.InconformidadePrevisaoChegada)
                {
                    if (PosicaoAtual.PrevisaoChegada.HasValue && ProximoEnlace != null && PosicaoAtual.PrevisaoChegada.Value > ProximoEnlace.ChegadaPrevista && PosicaoAtual.PrevisaoTotalMinutos > 0)
                        list.Add(EstadosFCVAtiva.InconformidadePrevisaoChegadaAtrasada);
                    else
                        list.Add(EstadosFCVAtiva.InconformidadePrevisaoChegadaAdiantada);
                }

                if (!LinhaAtiva)
                    list.Add(EstadosFCVAtiva.AguardandoHistorico);

                if (!list.Any())
                    list.Add(EstadosFCVAtiva.AtivaSemRestricao);

                return list;
            }
        }

        public List<EstadosFCVInativa> ListaEstadoInativa
        {
            get
            {
                // Same collection rule as ListaEstadoAtiva, applied to the inactive states.
                List<EstadosFCVInativa> list = new List<EstadosFCVInativa>();

                if (this.InconformidadeNaoExecutada)
                    list.Add(EstadosFCVInativa.NaoExecutada);

                if (this.InconformidadeNaoIniciada)
                    list.Add(EstadosFCVInativa.NaoIniciada);

                if (!list.Any())
                    list.Add(EstadosFCVInativa.InativaSemRestricao);

                return list;
            }
        }

        public EstadosFCVFinalizada EstadoFinalizada
        {
            get
            {
                // Cancelado (through ToBool) marks the record Anulada, otherwise it is Valida.
                if (this.Cancelado.ToBool()) //Anulada
                {
                    return EstadosFCVFinalizada.Anulada;
                }
                else
                {
                    return EstadosFCVFinalizada.Valida;
                }
            }
        }

        private TipoInconformidadeFCV _fcvStatusIntegracao = TipoInconformidadeFCV.Original;
        public TipoInconformidadeFCV FCVStatusIntegracao
        {
            get
            {
                // Maps StatusIntegracao 1 to Original, 2 to Splitada and 3–5 to
                // ComTerminalAnulado, but only while Status is not Inativa. Null, other codes and
                // inactive records give Inativa. The field is overwritten on every read, so a
                // value assigned through the setter is replaced on the next read.
                if (this.StatusIntegracao == null)
                {
                    _fcvStatusIntegracao = TipoInconformidadeFCV.Inativa;
                }
                else
                    if (this.StatusIntegracao == 1 && this.Status != StatusFCV.Inativa) //Original...
                    {
                        _fcvStatusIntegracao = TipoInconformidadeFCV.Original;
                    }
                    else
                        if (this.StatusIntegracao == 2 && this.Status != StatusFCV.Inativa) //Splitada
                        {
                            _fcvStatusIntegracao = TipoInconformidadeFCV.Splitada;
                        }
                        else
                            if ((this.StatusIntegracao == 3 || this.StatusIntegracao == 4 || this.StatusIntegracao == 5) && this.Status != StatusFCV.Inativa) //Anulada ou Descarregada por desvio de carregamento/Anulada por desvio de carregamento 
                            {
                                _fcvStatusIntegracao = TipoInconformidadeFCV.ComTerminalAnulado;
                            }
                            else
                            {
                                _fcvStatusIntegracao = TipoInconformidadeFCV.Inativa;
                            }

                return _fcvStatusIntegracao;
            }
            set { _fcvStatusIntegracao = value; }
        }
        public string HintBotaoFcv
        {
            get
            {
                // Follows the same branches as FCVStatusIntegracao, except that a null
                // StatusIntegracao gives "FCV" instead of the inactive text.
                if (this.StatusIntegracao == null)
                {
                    return "FCV";
                }
                else
                    if (this.StatusIntegracao == 1 && this.Status != StatusFCV.Inativa) //Original...
                    {
                        return "FCV Original";
                    }
                    else
                        if (this.StatusIntegracao == 2 && this.Status != StatusFCV.Inativa) //Splitada
                        {
                            return "FCV Splitada";
                        }
                        else
                            if ((this.StatusIntegracao == 3 || this.StatusIntegracao == 4 || this.StatusIntegracao == 5) && this.Status != StatusFCV.Inativa) //Anulada ou Descarregada por desvio de carregamento/Anulada por desvio de carregamento 
                            {
                                return "FCV Anulada";
                            }
                            else
                            {
                                return "Inativa";
                            }
            }
        }

        public bool InconformidadeEnlacePlanejado
        {
            get
            {
                // Reading PosicaoAtual recalculates the position first. Without a position, the
                // flag is false.
                if (PosicaoAtual != null)
                {
                    return PosicaoAtual.InconformidadeDePlanejamento;
                }
                else
                {
                    return false;
                }
            }
            set { bool v = value; }
        }

        public List<LinhaDE> LinhasDosTerminais { get; set; }

        public bool Sombra { get; set; }
    }
}
