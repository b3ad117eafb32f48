/*
 * Convocation read model that adds display text and deadline classification on top of
 * ConvocacaoMotorista. Dates come in two formats, yyyy-MM-dd and dd/MM/yyyy, with an empty or "-"
 * placeholder when null. StatusPrioridadeConvocacao and PrioridadeConvocacao both compare
 * DataReferencia plus PrazoVencimentoConvocacao days against the current time, and
 * DisplayStatusIcone builds on the first. Both getters write a default of 2 into
 * PrazoVencimentoConvocacao when it is unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Motoristas.Entidades;
using Dominio.Motoristas.ObjetoValor;

namespace Dominio.Motoristas.ObjetoValor
{
    /// <summary>
    /// Objeto de valor contendo informações das convocações do motorista otimizado pela consulta
    /// </summary>
    public class ConvocacaoMotoristaOV : ConvocacaoMotorista
    {
        public string DisplayDataAbertura { get => DataAbertura.ToString("dd/MM/yyyy"); }

        /// <summary>
        /// Despite the name, returns yyyy-MM-dd; DisplayDataAbertura is the dd/MM/yyyy form.
        /// </summary>
        public string DataAberturaDDMMYYY { get => DataAbertura.ToString("yyyy-MM-dd"); }

        /// <summary>
        /// The Display... properties for the attendance and call dates give yyyy-MM-dd, while the
        /// ...DDMMYYYY properties below give dd/MM/yyyy for the same values.
        /// </summary>
        public string DisplayDataComparecimento { get => DataComparecimento == null ? string.Empty : ((DateTime)DataComparecimento).ToString("yyyy-MM-dd"); }

        /// <summary>
        /// The closing and reference dates show "-" when null, where the other dates show empty
        /// text.
        /// </summary>
        public string DisplayDataFechamento { get => DataFechamento == null ? "-" : ((DateTime)DataFechamento).ToString("dd/MM/yyyy"); }

        public string DisplayDataPrimeiraChamada { get => DataPrimeiraChamada == null ? string.Empty : ((DateTime)DataPrimeiraChamada).ToString("yyyy-MM-dd"); }

        public string DisplayDataReferencia { get => DataReferencia == null ? "-" : ((DateTime)DataReferencia).ToString("dd/MM/yyyy"); }

        public string DisplayDataSegundaChamada { get => DataSegundaChamada == null ? string.Empty : ((DateTime)DataSegundaChamada).ToString("yyyy-MM-dd"); }

        public string DisplayDataTerceiraChamada { get => DataTerceiraChamada == null ? string.Empty : ((DateTime)DataTerceiraChamada).ToString("yyyy-MM-dd"); }

        public string DataComparecimentoDDMMYYYY { get => DataComparecimento == null ? string.Empty : ((DateTime)DataComparecimento).ToString("dd/MM/yyyy"); }

        public string DataPrimeiraChamadaDDMMYYYY { get => DataPrimeiraChamada == null ? string.Empty : ((DateTime)DataPrimeiraChamada).ToString("dd/MM/yyyy"); }

        public string DataSegundaChamadaDDMMYYYY { get => DataSegundaChamada == null ? string.Empty : ((DateTime)DataSegundaChamada).ToString("dd/MM/yyyy"); }

        public string DataTerceiraChamadaDDMMYYYY { get => DataTerceiraChamada == null ? string.Empty : ((DateTime)DataTerceiraChamada).ToString("dd/MM/yyyy"); }

        public string DisplayMotorista { get => MatriculaMotorista + " / " + NomeMotorista; }

        /// <summary>
        /// Only "I" counts as invalid; any other status, null included, reads "Válida".
        /// </summary>
        public string DisplayStatus { get => Status == "I"? "Inválida" : "Válida"; }

        public string DisplayStatusIcone
        {
            get
            {
                // Checked in order: an invalid status wins over finalized, and finalized wins over
                // the deadline state. A null Status or Finalizado throws here.
                if (!Status.Equals("I"))
                {
                    if (!Finalizado.Equals("T"))
                    {
                        if (StatusPrioridadeConvocacao.Equals("S"))
                        {
                            return "Sem agendamento";
                        }
                        else if (StatusPrioridadeConvocacao.Equals("V"))
                        {
                            return "Atrasado";
                        }
                        else
                        {
                            return "No prazo";
                        }
                        
                    }
                    else
                    {
                        return "Finalizado";
                    }
                }
                else
                {
                    return "Inválido";
                }
            }
        }

        public int? PrazoVencimentoConvocacao { get; set; }

        public string StatusPrioridadeConvocacao
        {
            get
            {
                // Reading this property changes the object: an unset deadline becomes 2 days and
                // keeps that value.
                if (!PrazoVencimentoConvocacao.HasValue)
                { 
                    PrazoVencimentoConvocacao = 2; 
                }
                if (DataReferencia.HasValue)
                {
                    DateTime dataVencimentoComparacao = DataReferencia.Value;
                    // The due moment is the reference date plus the deadline days. With 2 days,
                    // the result is "V" from exactly two days after DataReferencia onward, and "P"
                    // before that.
                    if (dataVencimentoComparacao.AddDays(PrazoVencimentoConvocacao.Value) <= DateTime.Now)
                    {
                        return "V";
                    }

                    dataVencimentoComparacao = DataReferencia.Value;
                    if (dataVencimentoComparacao.AddDays(PrazoVencimentoConvocacao.Value) > DateTime.Now)
                    {
                        return "P";
                    }
                    
                }
                // Without a reference date nothing is scheduled, so the result is "S".
                return "S";
            }
        }

        public int? PrioridadeConvocacao
        {
            get
            {
               
                // Closed convocations score below every open one: -1000 if invalid and -500
                // otherwise, before any deadline is considered.
                if (DataFechamento != null)
                {
                    return Status == "I" ? -1000 : -500;
                }

                if (!PrazoVencimentoConvocacao.HasValue)
                {
                    PrazoVencimentoConvocacao = 2;
                }

                if (DataReferencia.HasValue)
                {
                    DateTime dataVencimentoComparacao = DataReferencia.Value;
                    // Same due test as StatusPrioridadeConvocacao: overdue gives 500, still in
                    // time gives 1000, and no reference date gives 0.
                    if (dataVencimentoComparacao.AddDays(PrazoVencimentoConvocacao.Value) <= DateTime.Now)
                    {
                        return 500;
                    }

                    dataVencimentoComparacao = DataReferencia.Value;
                    if (dataVencimentoComparacao.AddDays(PrazoVencimentoConvocacao.Value) > DateTime.Now)
                    {
                        return 1000;
                    }
                }
                return 0;
            }
        }

        public List<AlarmesConvocacaoOV> ListaAlarmes { get; set; }

        public string Rfid { get; set; }

        /// <summary>
        /// Takes the name from the first ListaLog entry, and gives empty text when the list is null
        /// or empty.
        /// </summary>
        public string Responsavel => ListaLog != null && ListaLog.Any() ? ListaLog.FirstOrDefault()?.Nome : string.Empty;
    }
}
