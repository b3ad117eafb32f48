/*
 * Shapes tarefa apontamentos for the REST response: the static ParseFromApontamento turns
 * TarefaApontamento entities into flat objects with ids, measure, observation, coordinates in
 * degrees, status text and a photo list, delegating the photos to FotoTarefa.ParseFromFoto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.DemandaTarefa.Entidades;
using InfraEstrutura;
using InfraEstrutura.ObjetoValor;

namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta
{
    public class ApontamentoTarefa
    {
        public long Id { get; set; }

        public long IdTarefa { get; set; }

        public long IdSetor { get; set; }

        public long IdMacroSetor { get; set; }

        public long IdBairro { get; set; }

        public long IdRegiao { get; set; }

        public long IdTipoServico { get; set; }

        public long IdSubTipoServico { get; set; }

        public long IdMedida { get; set; }

        public double Medida { get; set; }

        public string Observacao { get; set; }

        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        public DateTime? DataHora { get; set; }

        public string Status { get; set; }

        public string Key { get; set; }

        public List<FotoTarefa> Fotos { get; set; }

        public string DescricaoMedida { get; set; }


        /// <summary>
        /// Keeps only entries with both Latitude and Longitude set, and divides the stored integers
        /// by 1e6, e.g. -23550520 becomes -23.55052. A null CodigoMedida or Medida becomes 0, and
        /// Fotos stays null when FotoTarefas is null.
        /// </summary>
        public static List<ApontamentoTarefa> ParseFromApontamento(List<TarefaApontamento> lista)
        {
            // Where runs before Select, so entries missing either coordinate are dropped rather
            // than cast from null; the tarefa code is passed to ParseFromFoto to build each photo
            // URL.
            return lista.Where(x => x.Latitude.HasValue && x.Longitude.HasValue)
                .Select(t => new ApontamentoTarefa
                {
                    Key = t.Guid,
                    Id = t.Codigo,
                    IdTarefa = t.CodigoTarefa,
                    IdBairro = t.CodigoBairro,
                    IdSetor = t.CodigoSetor,
                    IdMacroSetor = t.CodigoMacroSetor,
                    IdRegiao = t.CodigoRegiao,
                    IdMedida = t.CodigoMedida ?? 0,
                    Medida = t.Medida ?? 0,
                    Observacao = t.Observacao,
                    Latitude = (double) t.Latitude/1e6,
                    Longitude = (double) t.Longitude/1e6,
                    DataHora = t.Data,
                    Status = t.Status.Descricao(),
                    Fotos = t.FotoTarefas != null ? FotoTarefa.ParseFromFoto(t.FotoTarefas.ToList(), t.CodigoTarefa) : null,
                    IdTipoServico = t.CodigoTipoServico,
                    IdSubTipoServico = t.CodigoSubTipoServico
                }).ToList();
        }
    }
}
