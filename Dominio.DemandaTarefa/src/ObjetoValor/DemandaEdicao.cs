/*
 * Holds the editable fields of one demand: location hierarchy codes, service type and subtype,
 * requester contact, dates, priority, position and status, with its quantitative entries,
 * collaborators and the reason for the changes.
 */
using Contexto.DemandaTarefa.Entidades;
using System;
using System.Collections.Generic;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using Contexto.DemandaTarefa.Tipos;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class DemandaEdicao
    {
        public int Codigo { get; set; }
        /// <summary>
        /// These code fields are plain ints, so an unset value reads as 0 rather than null.
        /// </summary>
        public int CodigoMacroSetor { get; set; }
        public int CodigoSetor { get; set; }
        public int CodigoRegiao { get; set; }
        public int CodigoBairro { get; set; }
        public int CodigoFiscal { get; set; }
        public int CodigoTipoServico { get; set; }
        public int CodigoSubTipoServico { get; set; }
        public int CodigoResponsavel { get; set; }
        public string NomeSolicitante { get; set; }
        public string EmailSolicitante { get; set; }
        public string TelefoneSolicitante { get; set; }
        public string Observacao { get; set; }
        public DateTime? DataAbertura { get; set; }
        public DateTime? DataFechamento { get; set; }
        public string Prioridade { get; set; }
        /// <summary>
        /// Coordinates are nullable integers here, unlike the double coordinates in
        /// FotosRelatorioDemanda.
        /// </summary>
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public string Endereco { get; set; }
        /// <summary>
        /// Status holds the enum value and NomeStatus a separate text; nothing here keeps the two
        /// in step.
        /// </summary>
        public StatusDemanda Status { get; set; }
        public string NomeStatus { get; set; }
        public string Origem { get; set; }
        public int CodigoEmpresa { get; set; }
        public string TipoDemanda { get; set; }
        public int QuantidadeApontamentos { get; set; }
        public List<ApontamentoQuantitativoDemanda> Quantitativos { get; set; }
        public List<ColaboradoresRelatorioDemanda> Colaboradores { get; set; }
        public string MotivoAlteracoes { get; set; }
    }
}
