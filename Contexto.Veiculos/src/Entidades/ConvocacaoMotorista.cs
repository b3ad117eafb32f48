namespace Contexto.Veiculos.Entidades
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Summons of a driver, opened after alarm occurrences and tracked through up to three calls.
    /// </summary>
    public class ConvocacaoMotorista
    {
        public int Codigo { get; set; }
        public string NomeMotorista { get; set; }
        public DateTime DataAbertura { get; set; }
        /// <summary>
        /// Kept as a stored count; it is not derived from ListaConvocacoesAlarmes here.
        /// </summary>
        public int NumeroOcorrencias { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Null until the summons is closed.
        /// </summary>
        public Nullable<DateTime> DataFechamento { get; set; }
        public Nullable<DateTime> DataPrimeiraChamada { get; set; }
        public Nullable<DateTime> DataSegundaChamada { get; set; }
        public Nullable<DateTime> DataTerceiraChamada { get; set; }
        public Nullable<DateTime> DataReferencia { get; set; }
        public Nullable<DateTime> DataComparecimento { get; set; }
        public string Observacao { get; set; }
        public string ProvidenciaTomada { get; set; }
        public int CodigoEmpresa { get; set; }
        public string MatriculaMotorista { get; set; }
        public string Finalizado { get; set; }

        /// <summary>
        /// Alarm links for this summons, mapped by VinculoConvocacaoAlarmeMap.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<VinculoConvocacaoAlarme> ListaConvocacoesAlarmes { get; set; }
        public virtual System.Collections.Generic.ICollection<LogConvocacao> ListaLog { get; set; }
    }
}
