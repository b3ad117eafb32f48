/*
 * Holds a company's contest settings. Yes/no options are stored as TiposLogicos or as a T/F
 * string, and each is exposed through a bool wrapper that is not mapped to the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Setores.Tipos;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class EmpresaConfiguracao
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public TipoContestacaoSetor TipoContestacaoSetor { get; set; }
        public TiposLogicos PermiteRecontestar { get; set; }
        public TiposLogicos ContestacaoTempoReal { get; set; }
        public TiposLogicos ExibePercentual { get; set; }
        public TimeSpan HorarioEncerramento { get; set; }
        public string QueimaPlanejamento { get; set; }
        public virtual ICollection<EmpresaConfigTipoReferencia> EmpresasConfigTiposReferencias { get; set; }

        /// <summary>
        /// Reads true only when the stored value is TiposLogicos.True, so any other enum value
        /// reads as false. Setting it writes True or False, and the next two wrappers follow the
        /// same pattern.
        /// </summary>
        [NotMapped]
        public bool PermitirRecontestar
        {
            get { return PermiteRecontestar == TiposLogicos.True; }
            set { PermiteRecontestar = value ? TiposLogicos.True : TiposLogicos.False; }
        }
        [NotMapped]
        public bool ContestarTempoReal
        {
            get { return ContestacaoTempoReal == TiposLogicos.True; }
            set { ContestacaoTempoReal = value ? TiposLogicos.True : TiposLogicos.False; }
        }

        [NotMapped]
        public bool ExibirPercentual
        {
            get { return ExibePercentual == TiposLogicos.True; }
            set { ExibePercentual = value ? TiposLogicos.True : TiposLogicos.False; }
        }

        /// <summary>
        /// The comparison puts the literal first, so a null QueimaPlanejamento reads as false
        /// instead of throwing. Any other text, including a lowercase t, also reads as false.
        /// </summary>
        [NotMapped]
        public bool QueimaPorSequencia
        {
            get { return "T".Equals(QueimaPlanejamento); }
            set { QueimaPlanejamento = value ? "T" : "F"; }
        }
    }
}
