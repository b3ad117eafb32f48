/*
 * Holds one entry recorded against a Demanda. It stores when and where the entry was made, its
 * service type and subtype, its status, an optional measure and its photos in FotoDemandas.
 * Latitude and Longitude are nullable ints. Clone uses MemberwiseClone, a shallow copy, so a clone
 * shares the same Demanda instance and the same FotoDemandas collection as the original.
 */
using System;
using System.Collections.Generic;
using Contexto.DemandaTarefa.Tipos;

namespace Contexto.DemandaTarefa.Entidades
{
    public class DemandaApontamento : ICloneable
    {
        public int Codigo { get; set; }
        public int CodigoDemanda { get; set; }
        public DateTime? Data { get; set; }
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public string Endereco { get; set; }
        public int CodigoTipoServico { get; set; }
        public int CodigoSubTipoServico { get; set; }
        public string Observacao { get; set; }
        public StatusDemanda Status { get; set; }
        public int CodigoFiscal { get; set; }
        public string Guid { get; set; }
        public string NomeStatus { get; set; }
        public TiposLogicos EnderecoProspectado { get; set; }
        public virtual Demanda Demanda { get; set; }
        public virtual ICollection<DemandaApontamentoFoto> FotoDemandas { get; set; }
        public int? CodigoMedida { get; set; }
        public double? Medida { get; set; }
        public string DescricaoMedida { get; set; }
        public object Clone() => MemberwiseClone();
    }
}
