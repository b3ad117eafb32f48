/*
 * Converts DemandaApontamentoFoto entities into response photos with ISO 8601 timestamps,
 * coordinates in degrees and a relative URL.
 */
using Contexto.DemandaTarefa.Entidades;
using InfraEstrutura;
using InfraEstrutura.Utils.Json;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta
{
    public class FotoDemanda
    {
        private static String DemandaSourceUrl = "Demanda";

        public long Id { get; set; }

        public long IdApontamento { get; set; }

        /// <summary>
        /// Serialized through Iso8601DateTimeConvertor.
        /// </summary>
        [JsonConverter(typeof(Iso8601DateTimeConvertor))]
        public DateTime DataHora { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public String Url { get; set; }

        /// <summary>
        /// Divides the stored coordinates by 1e6 and builds Url as
        /// SourceFotos/{idDemanda}/Demanda/{file}; e.g. idDemanda 42 and Url a.jpg give
        /// SourceFotos/42/Demanda/a.jpg.
        /// </summary>
        public static List<FotoDemanda> ParseFromFoto(List<DemandaApontamentoFoto> lista, int idDemanda)
        {
            return lista.Select(s => new FotoDemanda
            {
                Id = s.Codigo,
                IdApontamento = s.CodigoApontamentoDemanda,
                DataHora = s.Data,
                Latitude = (double) s.Latitude/1e6,
                Longitude = (double) s.Longitude/1e6,
                Url = String.Format("SourceFotos/{0}/{1}/{2}", idDemanda, DemandaSourceUrl, s.Url),

            }).ToList();
        }
    }
}
