/*
 * Converts TarefaApontamentoFoto entities into response photos with coordinates in degrees and a
 * URL under the tarefa's photo folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.DemandaTarefa.Entidades;
using InfraEstrutura;

namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta
{
    public class FotoTarefa
    {
        private static String TarefaSourceUrl = "Tarefa";

        public long Id { get; set; }

        public long IdApontamento { get; set; }

        public DateTime DataHora { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public String Url { get; set; }

        /// <summary>
        /// Url becomes SourceFotos/{idTarefa}/Tarefa/{file}, e.g. tarefa 7 with b.jpg gives
        /// SourceFotos/7/Tarefa/b.jpg; coordinates are divided by 1e6. DataHora has no converter
        /// attribute here.
        /// </summary>
        public static List<FotoTarefa> ParseFromFoto(List<TarefaApontamentoFoto> lista, int idTarefa)
        {
            return lista.Select(s => new FotoTarefa
            {
                Id = s.Codigo,
                IdApontamento = s.CodigoApontamentoTarefa,
                DataHora = s.Data,
                Latitude = (double)s.Latitude / 1e6,
                Longitude = (double)s.Longitude / 1e6,
                Url = String.Format("SourceFotos/{0}/{1}/{2}", idTarefa, TarefaSourceUrl, s.Url),

            }).ToList();
        }
    }
}
