/*
 * A driver summons record that tracks when it was opened and closed, up to three call dates, the
 * attendance date and the action taken, for one company. Its linked alarms come from
 * VinculoConvocacaoAlarme rows, which VinculoConvocacaoAlarmeMap ties to this record through their
 * CodigoConvocacaoMotorista.
 */
using System;
using System.Collections.Generic;
namespace Contexto.Operacao.Entidades
{
    public partial class ConvocacaoMotorista
    {
        public int Codigo { get; set; }
        public string NomeMotorista { get; set; }
        public System.DateTime DataAbertura { get; set; }
        public int NumeroOcorrencias { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Nullable, so a summons that has not been closed carries no closing date.
        /// </summary>
        public Nullable<System.DateTime> DataFechamento { get; set; }
        public Nullable<System.DateTime> DataPrimeiraChamada { get; set; }
        public Nullable<System.DateTime> DataSegundaChamada { get; set; }
        public Nullable<System.DateTime> DataTerceiraChamada { get; set; }
        public Nullable<System.DateTime> DataReferencia { get; set; }
        public Nullable<System.DateTime> DataComparecimento { get; set; }
        public string Observacao { get; set; }
        public string ProvidenciaTomada { get; set; }
        public int CodigoEmpresa { get; set; }
        public string MatriculaMotorista { get; set; }
        public string Finalizado { get; set; }

        /// <summary>
        /// Virtual, so Entity Framework can override it for lazy loading when proxies are enabled.
        /// </summary>
        public virtual ICollection<VinculoConvocacaoAlarme> ListaConvocacoesAlarmes { get; set; }
    }
}
