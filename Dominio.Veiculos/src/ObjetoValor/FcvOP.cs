/*
 * Extends Fcv and derives its live state from the TerminaisTR collection. CodigoEnlaceVigente and
 * CodigoProximoTerminal pick the current and next LinhaTerminalOP out of TerminaisTR, and each
 * lookup stays cached until its code changes. Every read of PosicaoAtual runs the inconformity
 * calculation between those two links. The inconformity flags built on PosicaoAtual then feed
 * EstadoAtiva in a fixed priority order. Status, FCVStatusIntegracao and HintBotaoFcv come from
 * DataHoraFimRealizado, Ativacao and StatusIntegracao. TerminaisTR and the two codes must be set
 * before the derived properties are read, or those properties return null, false or their
 * fallbacks.
 */
using Area.Comum.Util;
using Contexto.Veiculos.Entidades;
using Dominio.Veiculos.Enumeradores;
using InfraEstrutura;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Veiculos.ObjetoValor
{
    [Serializable]
    public class FcvOP : Fcv
    {
        private int _codigoEnlaceVigente;
        private LinhaTerminalOP _enlaceAtual;
        private LinhaTerminalOP _proximoEnlace;
        private PosicaoOP _posicaoAtual;
        private TipoInconformidadeFCV _fcvStatusIntegracao = TipoInconformidadeFCV.Original;
        private List<int> _codigosTerminaisTR;
        private List<int> _listaCodigosOperacao;
        private List<int> _linhasOrigemFCV;

        #region VariaveisGlobais

        public bool LinhaAtiva { get; set; }
        public string Guid { get; set; }
        public int CodigoProximoTerminal { get; set; }
        public int CodigoTerminalDentro { get; set; }
        public ICollection<LinhaTerminalOP> TerminaisTR { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the clone shares TerminaisTR, the cached lists,
        /// the links and the PosicaoOP with this instance, and a change made through one is seen by
        /// the other.
        /// </summary>
        public FcvOP Clone()
        {
            return (FcvOP)this.MemberwiseClone();
        }

        #endregion

        #region VariaveisPropriedade

        public int CodigoEnlaceVigente
        {
            get
            {
                return _codigoEnlaceVigente;
            }
            set
            {
                // MudouEnlace reflects only the last assignment. The backing field starts at 0, so
                // setting 5 gives true, setting 5 again gives false, and then setting 7 gives
                // true.
                if (value == _codigoEnlaceVigente)
                    MudouEnlace = false;
                else
                    MudouEnlace = true;
                _codigoEnlaceVigente = value;
            }
        }

        public bool MudouEnlace { get; set; }

        public LinhaTerminalOP EnlaceAtual
        {
            get
            {
                // The link is looked up again only when there are terminals and either a positive
                // code has no cached link or the cached link's Codigo differs from the code.
                // Example: with a cached Codigo of 10, setting the code to 12 triggers a new
                // search, which gives null if no terminal has 12. When TerminaisTR is null or
                // empty, the cached link is returned unchanged. A link set through the setter is
                // replaced on the next read if its Codigo differs from the code.
                if (TerminaisTR != null && TerminaisTR.Count > 0
                    && ((CodigoEnlaceVigente > 0 && _enlaceAtual == null) ||
                    (_enlaceAtual != null && CodigoEnlaceVigente != _enlaceAtual.Codigo)))
                {
                    _enlaceAtual = TerminaisTR.FirstOrDefault(t => t.Codigo.Equals(CodigoEnlaceVigente));
                }
                return _enlaceAtual;
            }

            set
            {
                _enlaceAtual = value;
            }
        }

        public LinhaTerminalOP ProximoEnlace
        {
            get
            {
                // Uses the same caching rule as EnlaceAtual, keyed by CodigoProximoTerminal.
                if (TerminaisTR != null && TerminaisTR.Count > 0
                    && ((CodigoProximoTerminal > 0 && _proximoEnlace == null) 
                    || (_proximoEnlace != null && CodigoProximoTerminal != _proximoEnlace.Codigo)))
                {
                    _proximoEnlace = TerminaisTR.FirstOrDefault(t => t.Codigo.Equals(CodigoProximoTerminal));
                }
                return _proximoEnlace;
            }
            set
            {
                _proximoEnlace = value;
            }
        }

        public PosicaoOP PosicaoAtual
        {
            get
            {
                // Each read reruns the calculation on a fresh copy of TerminaisTR. The existing
                // PosicaoOP is reused, and a new one is created only when both links and the
                // terminals are present. If any of them is missing, the stored position, possibly
                // null, is returned without recalculation. The properties below read PosicaoAtual
                // several times, so each of those reads repeats the calculation.
                if (_posicaoAtual != null && EnlaceAtual != null && ProximoEnlace != null && TerminaisTR != null)
                {
                    _posicaoAtual.EfetuarCalculoInconformidadeEntreEnlaces(TerminaisTR.ToList(), EnlaceAtual, ProximoEnlace);
                }
                else if (EnlaceAtual != null && ProximoEnlace != null && TerminaisTR != null)
                {
                    _posicaoAtual = new PosicaoOP();
                    _posicaoAtual.EfetuarCalculoInconformidadeEntreEnlaces(TerminaisTR.ToList(), EnlaceAtual, ProximoEnlace);
                }
                return _posicaoAtual;
            }
            set
            {
                _posicaoAtual = value;
            }
        }

        public int CodigoTipoVeiculo { get; set; }

        // O codigo do grupo do terminal está como descrito no cadastro Entidades (GrupoEntidade)
        public List<int> CodigosTerminaisTR
        {
            get
            {
                // Builds the distinct CodigoGrupoEntidade values when the cache is null or empty
                // and terminals exist; for example, groups 3, 3 and 8 give [3, 8]. Once the list
                // is non-empty it is kept even if TerminaisTR changes, and the getter never
                // returns null.
                if ((_codigosTerminaisTR == null || (_codigosTerminaisTR != null && _codigosTerminaisTR.Count == 0)) 
                    && (TerminaisTR != null && TerminaisTR.Count > 0))
                {
                    _codigosTerminaisTR = TerminaisTR
                        .Select(t => t.CodigoGrupoEntidade)
                        .Distinct()
                        .ToList();
                }

                if (_codigosTerminaisTR == null)
                {
                    _codigosTerminaisTR = new List<int>();
                }

                return _codigosTerminaisTR;
            }
            set
            {
                _codigosTerminaisTR = value;
            }
        }

        public List<int> ListaCodigosOperacao
        {
            get
            {
                return _listaCodigosOperacao;
            }
            set
            {
                _listaCodigosOperacao = value;
            }
        }

        public List<Contexto.Veiculos.Entidades.Operacoes> ListaOperacoes { get; set; }

        public List<int> LinhasOrigemFCV
        {
            get
            {
                // Computed only while the cache is null, so a list once built is kept, even an
                // empty one. Terminals without a CodigoLinha are skipped and repeated lines are
                // kept. With no terminals the result is null.
                if (_linhasOrigemFCV == null && TerminaisTR != null && TerminaisTR.Count > 0)
                    _linhasOrigemFCV = (from LinhaTerminalOP t in TerminaisTR where t.CodigoLinha.HasValue select t.CodigoLinha.Value).ToList();
                return _linhasOrigemFCV;
            }

            set
            {
                _linhasOrigemFCV = value;
            }
        }

        // Mostra se existe inconformidade no enlace atual do FCV.
        public bool InconformidadeEnlaceAtual
        {
            get
            {
                // True if any of the current link's four arrival or departure flags is set.
                if (EnlaceAtual != null)
                    return EnlaceAtual.ChegadaAtrasada.ToBool() || EnlaceAtual.ChegadaAdiantada.ToBool() || EnlaceAtual.SaidaAtrasada.ToBool() || EnlaceAtual.SaidaAdiantada.ToBool();
                else
                    return false;
            }
        }

        // Mostra se existe inconformidade de previsão de chegada no enlace atual do FCV.
        public bool InconformidadePrevisaoChegada
        {
            get
            {
                // Counts only once a departure has been recorded on the current link, and reading
                // PosicaoAtual here reruns its calculation.
                if (EnlaceAtual != null && PosicaoAtual != null)
                    return !EnlaceAtual.SaidaRealizada.IsNull() && PosicaoAtual.InconformidadeChegada;
                else
                    return false;
            }
        }

        public bool DentroTerminal { get; set; }

        public bool PainelInfoDentroTerminal { get; set; }

        public StatusFCV Status
        {
            get
            {
                // A finish time takes precedence over activation, so a record with both is
                // Finalizada, and a record with neither is Inativa.
                if (!DataHoraFimRealizado.IsNull())
                {
                    return StatusFCV.Finalizada;
                }

                if (!Ativacao.IsNull())
                {
                    return StatusFCV.Ativa;
                }

                return StatusFCV.Inativa;
            }
        }

        public EstadosFCVAtiva EstadoAtiva
        {
            get
            {
                // The checks run in priority order and the first one that holds decides the state.
                // The history check applies only when no inconformity was found.
                if (this.InconformidadeEnlacePlanejado)
                {
                    return EstadosFCVAtiva.InconformidadeEnlacePlanejado;
                }

                if (this.InconformidadeEnlaceAtual)
                {
                    return EstadosFCVAtiva.InconformidadeEnlaceVigente;
                }

                if (this.InconformidadePrevisaoChegada)
                {
                    // Caso a previsão seja maior que a chegada prevista no terminal a previsão está atrasada
                    if (this.PosicaoAtual.PrevisaoChegada.HasValue
                        && ProximoEnlace != null && this.PosicaoAtual.PrevisaoChegada.Value > this.ProximoEnlace.ChegadaPrevista)
                    {
                        return EstadosFCVAtiva.InconformidadePrevisaoChegadaAtrasada;
                    }
                    else
                        return EstadosFCVAtiva.InconformidadePrevisaoChegadaAdiantada;
                }

                if (!LinhaAtiva)
                {
                    return EstadosFCVAtiva.AguardandoHistorico;//Não está emitindo alarmes, pois não foi recebido histórico
                }
                return EstadosFCVAtiva.AtivaSemRestricao;
            }
        }

        public EstadosFCVFinalizada EstadoFinalizada
        {
            get
            {
                // Depends only on Cancelado, not on Status.
                if (Cancelado.ToBool())
                {
                    return EstadosFCVFinalizada.Anulada;
                }
                else
                {
                    return EstadosFCVFinalizada.Valida;
                }
            }
        }

        public TipoInconformidadeFCV FCVStatusIntegracao
        {
            get
            {
                // Recomputed on every read and written to the backing field. Codes 1, 2 and 3 to 5
                // map to Original, Splitada and ComTerminalAnulado, but only while Status is not
                // Inativa. No code, any other code, or an inactive status gives Inativa. Example:
                // code 2 with no activation and no finish time gives Inativa.
                if (!StatusIntegracao.HasValue)
                {
                    this._fcvStatusIntegracao = TipoInconformidadeFCV.Inativa;
                }
                else if (this.StatusIntegracao == 1 && this.Status != Dominio.Veiculos.Enumeradores.StatusFCV.Inativa)
                {
                    this._fcvStatusIntegracao = TipoInconformidadeFCV.Original;
                }
                else if (this.StatusIntegracao == 2 && this.Status != Dominio.Veiculos.Enumeradores.StatusFCV.Inativa)
                {
                    this._fcvStatusIntegracao = TipoInconformidadeFCV.Splitada;
                }
                else if ((this.StatusIntegracao == 3 || this.StatusIntegracao == 4 || this.StatusIntegracao == 5) && this.Status != Dominio.Veiculos.Enumeradores.StatusFCV.Inativa)
                {
                    this._fcvStatusIntegracao = TipoInconformidadeFCV.ComTerminalAnulado;
                }
                else
                {
                    this._fcvStatusIntegracao = TipoInconformidadeFCV.Inativa;
                }
                return this._fcvStatusIntegracao;
            }
            set { this._fcvStatusIntegracao = value; }
        }

        public string HintBotaoFcv
        {
            get
            {
                // Follows the same mapping as FCVStatusIntegracao, except that a missing code
                // gives the generic FCV text instead of the inactive one.
                if (!StatusIntegracao.HasValue)
                {
                    return Dominio.Veiculos.App_GlobalResources.Geral.FCV;
                }

                if (this.StatusIntegracao == 1 && this.Status != Dominio.Veiculos.Enumeradores.StatusFCV.Inativa)
                {
                    return Dominio.Veiculos.App_GlobalResources.Geral.FCVOriginal;
                }

                if (this.StatusIntegracao == 2 && this.Status != Dominio.Veiculos.Enumeradores.StatusFCV.Inativa)
                {
                    return Dominio.Veiculos.App_GlobalResources.Geral.FCVSplitada;
                }

                if ((this.StatusIntegracao == 3 || this.StatusIntegracao == 4 || this.StatusIntegracao == 5) && this.Status != Dominio.Veiculos.Enumeradores.StatusFCV.Inativa)
                {
                    return Dominio.Veiculos.App_GlobalResources.Geral.FCVAnulada;
                }

                return Dominio.Veiculos.App_GlobalResources.Geral.FCVInativa;
            }
        }

        // Mostra se existe inconformidade em relação ao enlace planejado.
        public bool InconformidadeEnlacePlanejado
        {
            get
            {
                if (PosicaoAtual != null)
                {
                    return PosicaoAtual.InconformidadeDePlanejamento;
                }

                return false;
            }
            set
            {
                var valor = value;
            }
        }

        public List<LinhaDE> LinhasDosTerminais { get; set; }

        #endregion
    }
}
