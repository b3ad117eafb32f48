/*
 * Holds one photo record tied to a DemandaApontamento through CodigoApontamentoDemanda, with its
 * date, integer coordinates, address, optional service type codes and a URL string.
 */
using System;

namespace Contexto.DemandaTarefa.Entidades
{
    public class DemandaApontamentoFoto
    {
        public int Codigo { get; set; }
        public DateTime Data { get; set; }
        public int Latitude { get; set; }
        public int Longitude { get; set; }
        public string Endereco { get; set; }
        public int? CodigoTipoServico { get; set; }
        public int? CodigoSubTipoServico { get; set; }
        public int CodigoApontamentoDemanda { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// EnderecoProspectado and Relatorio use the TiposLogicos enum rather than bool.
        /// </summary>
        public Tipos.TiposLogicos EnderecoProspectado { get; set; }
        public Tipos.TiposLogicos Relatorio { get; set; }

        public virtual DemandaApontamento ApontamentoDemanda { get; set; }
    }
}
