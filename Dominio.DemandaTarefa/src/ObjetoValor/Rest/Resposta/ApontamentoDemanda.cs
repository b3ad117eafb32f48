/*
 * Converts stored demand observation records into the response shape, with decimal coordinates, a
 * status description, a JSON-ignored fiscal code and nested photos built by
 * FotoDemanda.ParseFromFoto.
 */
using Contexto.DemandaTarefa.Entidades;
using InfraEstrutura;
using InfraEstrutura.Utils.Json;
using InfraEstrutura.Utils.Time;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta
{
    public class ApontamentoDemanda
    {
        public long Id { get; set; }
        public long IdDemanda { get; set; }
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// DataHora is read and written through Iso8601DateTimeConvertor rather than the
        /// serializer's default date handling.
        /// </summary>
        [JsonConverter(typeof(Iso8601DateTimeConvertor))]
        public DateTime? DataHora { get; set; }

        public double? Latitude { get; set; }
        public double? Longitude { get; set; }

        public long IdMedida { get; set; }
        public double Medida { get; set; }
        public string Status { get; set; }

        public string Observacao { get; set; }

        /// <summary>
        /// JsonIgnore keeps CodigoFiscal out of the JSON, while ParseFromApontamento still fills it
        /// for use in code.
        /// </summary>
        [JsonIgnore]
        public int CodigoFiscal { get; set; }

        public string Key { get; set; }

        public List<FotoDemanda> Fotos { get; set; }

        /// <summary>
        /// Drops every record that lacks either coordinate, so the result can be shorter than
        /// lista, and an empty input gives an empty list. Each coordinate is divided by 1,000,000;
        /// for example, -23550520 becomes -23.55052. A missing medida code or value becomes 0.
        /// CodigoEmpresa is 0 when Demanda is null. Fotos stays null when FotoDemandas is null.
        /// lista must not be null.
        /// </summary>
        public static List<ApontamentoDemanda> ParseFromApontamento(List<DemandaApontamento> lista)
        {
            return lista
                .Where(x => x.Latitude.HasValue && x.Longitude.HasValue)
                .Select(s =>
                {
                    return new ApontamentoDemanda
                    {
                        Id = s.Codigo,
                        IdDemanda = s.CodigoDemanda,
                        Latitude = (Double)s.Latitude / 1000000,
                        Longitude = (Double)s.Longitude / 1000000,
                        IdMedida = s.CodigoMedida ?? 0,
                        Medida = s.Medida ?? 0,
                        DescricaoMedida = s.DescricaoMedida,
                        Status = s.Status.Descricao(),
                        Observacao = s.Observacao,
                        DataHora = s.Data,
                        Key = s.Guid,
                        CodigoEmpresa = s.Demanda?.CodigoEmpresa ?? 0,
                        Fotos = s.FotoDemandas != null ? FotoDemanda.ParseFromFoto(s.FotoDemandas.ToList(), s.CodigoDemanda) : null,
                        CodigoFiscal = s.CodigoFiscal
                    };
                }).ToList();
        }

        public string DescricaoMedida { get; set; }
    }
}
