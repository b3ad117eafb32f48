using System;
using System.Collections.Generic;

namespace Contexto.Motoristas.Entidades
{
    /// <summary>
    /// Summons of a driver, opened after alarm occurrences and tracked through up to three calls.
    /// </summary>
    [Serializable]
    public class ConvocacaoMotorista
    {
        public int Codigo { get; set; }
        public DateTime DataAbertura { get; set; }
        public DateTime? DataComparecimento { get; set; }
        public DateTime? DataFechamento { get; set; }
        /// <summary>
        /// The three call dates are independent nullable fields; nothing in this class enforces
        /// their order.
        /// </summary>
        public DateTime? DataPrimeiraChamada { get; set; }
        public DateTime? DataReferencia { get; set; }
        public DateTime? DataSegundaChamada { get; set; }
        public DateTime? DataTerceiraChamada { get; set; }
        public string NomeMotorista { get; set; }
        public int NumeroOcorrencias { get; set; }
        public string Observacao { get; set; }
        public string ProvidenciaTomada { get; set; }
        public int CodigoEmpresa { get; set; }
        public string MatriculaMotorista { get; set; }
        public string Status { get; set; }
        public string Finalizado { get; set; }
        public long? TempoFechamentoConvocacao { get; set; }

        public virtual ICollection<AnexoConvocacao> Anexos { get; set; }
        /// <summary>
        /// Filled through VinculoConvocacaoAlarmeMap, where every link requires a summons via
        /// CodigoConvocacaoMotorista.
        /// </summary>
        public virtual ICollection<VinculoConvocacaoAlarme> ListaConvocacoesAlarmes { get; set; }
        /// <summary>
        /// Log rows link optionally through CodigoConvocacao, so this holds only the logs that
        /// reference this summons.
        /// </summary>
        public virtual ICollection<LogConvocacao> ListaLog { get; set; }
    }
}
