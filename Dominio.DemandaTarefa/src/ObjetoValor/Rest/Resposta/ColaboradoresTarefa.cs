/*
 * Converts TarefaColaborador entities into response records, with DataHora serialized through
 * Iso8601DateTimeConvertor, and derives the matriculas currently active on a tarefa.
 */
using Aplicacao.Geral.Componente.Utils;
using Contexto.DemandaTarefa.Entidades;
using InfraEstrutura.Utils.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta
{
    public class ColaboradoresTarefa
    {
        public long Id { get; set; }

        public long IdTarefa { get; set; }

        public string Matricula { get; set; }

        [JsonConverter(typeof(Iso8601DateTimeConvertor))]
        public DateTime DataHora { get; set; }

        public string Key { get; set; }

        public string Tipo { get; set; }

        /// <summary>
        /// Maps one to one; there is no zero check here, so every TipoAcao value is cast to
        /// TipoAcoesColadorador before Descricao() is taken.
        /// </summary>
        public static IEnumerable<ColaboradoresTarefa> ParseFromTarefaColaborador(IEnumerable<TarefaColaborador> lista)
        {
            return lista.Select(x => new ColaboradoresTarefa()
            {
                Id = x.Codigo,
                IdTarefa = x.CodigoTarefa,
                DataHora = x.DataHora,
                Matricula = x.MatriculaColaborador,
                Key = x.Guid,
                Tipo = ((Enumeradores.TipoAcoesColadorador)x.TipoAcao).Descricao()
            }).ToList();
        }

        /// <summary>
        /// For each Matricula, takes the record with the latest DataHora and keeps it only when its
        /// Tipo equals Inclusao's description; e.g. an Inclusao at 09:00 followed by another action
        /// at 10:00 leaves that matricula out.
        /// </summary>
        public static IEnumerable<ColaboradoresTarefa> ParseAtivosFromTarefaColaborador(IEnumerable<TarefaColaborador> lista)
        {
            return ParseFromTarefaColaborador(lista).GroupBy(x => x.Matricula).Select(x => x.OrderByDescending(y => y.DataHora).First()).Where(x => x.Tipo == Enumeradores.TipoAcoesColadorador.Inclusao.Descricao()).ToList();
        }
    }
}
