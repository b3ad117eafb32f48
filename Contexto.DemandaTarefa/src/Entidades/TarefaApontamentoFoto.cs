/*
 * Holds one photo of a TarefaApontamento, keyed by CodigoApontamentoTarefa; unlike
 * DemandaApontamentoFoto it has no Relatorio flag.
 */
using System;
using Contexto.DemandaTarefa.Tipos;

namespace Contexto.DemandaTarefa.Entidades
{
    public class TarefaApontamentoFoto
    {
        public int Codigo { get; set; }
        public DateTime Data { get; set; }
        /// <summary>
        /// Coordinates are plain ints here, while TarefaApontamento uses int?, so a null position
        /// cannot be copied across directly.
        /// </summary>
        public int Latitude { get; set; }
        public int Longitude { get; set; }
        public string Endereco { get; set; }
        public int? CodigoTipoServico { get; set; }
        public int? CodigoSubTipoServico { get; set; }
        public int CodigoApontamentoTarefa { get; set; }
        public string Url { get; set; }
        public TiposLogicos EnderecoProspectado { get; set; }

        public virtual TarefaApontamento ApontamentoTarefa { get; set; }
    }
}
