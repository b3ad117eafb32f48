/*
 * Holds one request record as a plain data object: requester contact strings, location and service
 * codes, nullable dates, status and owning company, with collections of its entries and
 * collaborators. Clone returns a shallow copy, so the collections, the Empresa reference and the
 * strings are shared with the copy rather than duplicated.
 */
using System;
using System.Collections.Generic;

namespace Contexto.DemandaTarefa.Entidades
{
    public class Demanda : ICloneable
    {
        public int Codigo { get; set; }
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
        public DateTime? DataAtribuido { get; set; }
        public string Prioridade { get; set; }
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public string Endereco { get; set; }
        /// <summary>
        /// NomeStatus and Status are separate properties, and nothing in this class keeps the text
        /// in step with the enum value.
        /// </summary>
        public string NomeStatus { get; set; }
        public Tipos.StatusDemanda Status { get; set; }
        public string Origem { get; set; }
        public string Guid { get; set; }
        public int CodigoEmpresa { get; set; }

        public virtual ICollection<DemandaApontamento> ApontamentoDemandas { get; set; }
        public virtual ICollection<DemandaColaborador> ColaboradoresDemanda { get; set; }
        public virtual Empresa Empresa { get; set; }

        public int QuantidadeApontamentos { get; set; }

        /// <summary>
        /// MemberwiseClone copies each field as it is, so adding to ApontamentoDemandas on the
        /// clone also changes the original's collection, since both point to one instance.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
