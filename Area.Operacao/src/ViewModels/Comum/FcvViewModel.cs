/*
 * Presents a trip record to views. Codes, vehicle data, terminals and alarm counts are read
 * through from ComumFcv, and a one-line description is built once and cached. When an access level
 * is given, the three alarm counts call the level-specific methods; otherwise they read the
 * unfiltered totals. Both constructors copy the current link's line description onto ComumFcv when
 * it is not blank, so the description built later includes it. CodigosTerminais is the only
 * property that writes back into ComumFcv.
 */
using Contexto.Operacao.Entidades;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.ObjetoValor.Modelos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Area.Operacao.ViewModels.Comum
{
    /// <summary>
    /// Wraps a FcvOP for display, counting alarms by access level when one is given.
    /// </summary>
    public class FcvViewModel : IFcvViewModel
    {
        /// <summary>
        /// Cache for Descricao, null until the first read. It is never reset, so once a non-blank
        /// text is stored, later changes to ComumFcv no longer show in it.
        /// </summary>
        private string _descricao;
        /// <summary>
        /// Null when built without an access level, so counts fall back to the unfiltered totals.
        /// </summary>
        private int? NivelAcesso { get; set; }

        /// <summary>
        /// Stores the access level so the alarm counts are filtered by it. A null fcv skips the
        /// line description copy instead of throwing.
        /// </summary>
        public FcvViewModel(FcvOP fcv, int nivelAcesso)
            : base(fcv)
        {
            NivelAcesso = nivelAcesso;
            if (fcv != null && fcv.EnlaceAtual != null && !string.IsNullOrWhiteSpace(fcv.EnlaceAtual.DescricaoLinha))
                this.ComumFcv.DescricaoLinha = fcv.EnlaceAtual.DescricaoLinha;
        }

        /// <summary>
        /// NivelAcesso stays null here, so the QtdAlarmes properties fall back to ComumFcv's plain
        /// totals.
        /// </summary>
        public FcvViewModel(FcvOP fcv)
            : base(fcv)
        {
            if (fcv != null && fcv.EnlaceAtual != null && !string.IsNullOrWhiteSpace(fcv.EnlaceAtual.DescricaoLinha))
                this.ComumFcv.DescricaoLinha = fcv.EnlaceAtual.DescricaoLinha;
        }

        public string IDContainer
        {
            // Element id for the view: code 57 gives "containerFCV_57".
            get { return string.Format("containerFCV_{0}", this.Codigo); }
        }

        public int Codigo
        {
            get { return ComumFcv.Codigo; }
        }

        /// <summary>
        /// A missing line code shows as zero.
        /// </summary>
        public int CodigoLinha
        {
            get { return ComumFcv.CodigoLinha.HasValue ? ComumFcv.CodigoLinha.Value : 0; }
        }

        public int QtdAlarmesPendentes
        {
            // With NivelAcesso 3 this calls QtdAlarmesPendentesNivelAcesso(3); with null it reads
            // QtdAlarmesPendentes. The valid and invalid counts below follow the same rule.
            get { return NivelAcesso != null ? ComumFcv.QtdAlarmesPendentesNivelAcesso(NivelAcesso.Value) : ComumFcv.QtdAlarmesPendentes; }
        }
        public int QtdAlarmesValidos
        {
            get { return NivelAcesso != null ? ComumFcv.QtdAlarmesValidosNivelAcesso(NivelAcesso.Value) : ComumFcv.QtdAlarmesValidos; }
        }
        public int QtdAlarmesInvalidos
        {
            get { return NivelAcesso != null ? ComumFcv.QtdAlarmesInvalidosNivelAcesso(NivelAcesso.Value) : ComumFcv.QtdAlarmesInvalidos; }
        }
        public string Descricao
        {
            get
            {
                // Built once and cached; a whitespace-only result would be rebuilt on every read.
                if (string.IsNullOrWhiteSpace(_descricao))
                {
                    // Stays 0 when either trip count is missing or the planned count is 0, so
                    // there is no division by zero.
                    double percenualViagensExecutadas = 0;
                    if (ComumFcv.ViagensRealizadas.HasValue && ComumFcv.ViagensPrevistas.HasValue && ComumFcv.ViagensPrevistas.Value > 0)
                        percenualViagensExecutadas = ComumFcv.ViagensRealizadas.Value / ComumFcv.ViagensPrevistas.Value;

                    // The placeholders are, in order: vehicle, line, table and journey
                    // identifiers, line description, realized trips text, planned trips text, and
                    // the ratio formatted with "p" as a percentage.
                    _descricao = string.Format("{0} - {1}/{2}/{3} - {4} - " + App_GlobalResources.Operacoes.Viagens + ":  {5} / {6} - {7}", IdentificadorVeiculo, ComumFcv.IdentificadorLinha, ComumFcv.IdentificadorTabela, ComumFcv.IdentificadorJornada, ComumFcv.DescricaoLinha, ComumFcv.TextoViagensRealizadas, ComumFcv.TextoViagensPrevistas, percenualViagensExecutadas.ToString("p"));

                    // A trip in progress without a line code also shows the current link's line
                    // identifier.
                    if (ComumFcv.Status.Equals(StatusFCV.EmAndamento) && this.EnlaceAtual != null && (!ComumFcv.CodigoLinha.HasValue || (ComumFcv.CodigoLinha.HasValue && ComumFcv.CodigoLinha.Value == 0)))
                    {
                        // Replaces the text built above. The current link's line identifier is
                        // inserted after the trip's own line identifier, so every later
                        // placeholder shifts up by one.
                        _descricao = string.Format("{0} - {1} - {2}/{3}/{4} - {5} - " + App_GlobalResources.Operacoes.Viagens + ":  {6} / {7} - {8}", IdentificadorVeiculo, ComumFcv.IdentificadorLinha, this.EnlaceAtual.IdentificadorLinha, ComumFcv.IdentificadorTabela, ComumFcv.IdentificadorJornada, ComumFcv.DescricaoLinha, ComumFcv.TextoViagensRealizadas, ComumFcv.TextoViagensPrevistas, percenualViagensExecutadas.ToString("p"));
                    }
                }
                return _descricao;
            }
        }
        public string IdentificadorVeiculo
        {
            get
            {
                // A missing vehicle gives an empty identifier, so the description still formats.
                return this.ComumFcv.Veiculo != null ? this.ComumFcv.Veiculo.IdentificadorVeiculo : string.Empty;
            }
        }
        public int CodigoVeiculo
        {
            get
            {
                // Like IdentificadorVeiculo, a missing Veiculo is allowed; it shows as zero.
                return this.ComumFcv.Veiculo != null ? this.ComumFcv.Veiculo.CodigoVeiculo : 0;
            }
        }

        public bool ComAlarmes
        {
            get { return ComumFcv.ComAlarmes; }
        }

        public List<int> TiposAlarmes
        {
            get
            {
                if (ComAlarmes)
                {
                    // Alarms without a source rule are skipped and duplicate rules appear once;
                    // null when there are no alarms.
                    return this.ComumFcv.VeiculosAlarmes.Where(va => va.RegraOrigem.HasValue).Select(va => va.RegraOrigem.Value).Distinct().ToList();
                }

                return null;
            }
        }

        public List<int> ListaTerminais
        {
            get
            {
                if (this.ComumFcv.Terminais != null && this.ComumFcv.Terminais.Count > 0)
                {
                    // Null rather than an empty list when there are no terminals.
                    return this.ComumFcv.Terminais.Select(t => t.CodigoGrupoEntidade).Distinct().ToList();
                }
                return null;
            }
        }

        /// <summary>
        /// View-side flag held only on this wrapper and never passed to ComumFcv.
        /// </summary>
        public bool VisivelScroll { get; set; }

        public List<int> CodigosTerminais
        {
            get { return ComumFcv.CodigosTerminais; }
            // Assigns directly onto ComumFcv instead of keeping a local copy.
            set { ComumFcv.CodigosTerminais = value; }
        }

        public bool DentroTerminal
        {
            // Reads the painel flag PainelInfoDentroTerminal from ComumFcv, which is not the same
            // as deriving it from the Terminais list.
            get { return ComumFcv.PainelInfoDentroTerminal; }
        }

        public bool InconformidadeEnlacePlanejado
        {
            get { return ComumFcv.InconformidadeEnlacePlanejado; }
        }
    }
}
