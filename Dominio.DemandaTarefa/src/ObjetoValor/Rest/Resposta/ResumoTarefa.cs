/*
 * Full response view of a tarefa, extending TarefaMobile with team, location ids, start and end
 * times, observation, status, apontamentos and collaborators; ParseFromTarefa builds it from a
 * Tarefa entity using ApontamentoTarefa and ColaboradoresTarefa.
 */
using System;
using Contexto.DemandaTarefa.Entidades;
using InfraEstrutura;
using InfraEstrutura.ObjetoValor;
using InfraEstrutura.Utils.Json;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta
{
    public class ResumoTarefa : TarefaMobile
    {
        public long IdEquipe { get; set; }

        public long IdBairro { get; set; }

        public long IdRegiao { get; set; }

        public long IdSetor { get; set; }

        public long IdMacroSetor { get; set; }

        /// <summary>
        /// A missing start or end time arrives here as DateTime.MinValue from ParseFromTarefa, not
        /// as null.
        /// </summary>
        [JsonConverter(typeof(Iso8601DateTimeConvertor))]
        public DateTime DataHoraInicio { get; set; }

        [JsonConverter(typeof(Iso8601DateTimeConvertor))]
        public DateTime DataHoraFim { get; set; }

        public string Observacao { get; set; }

        public string Status { get; set; }

        public List<ApontamentoTarefa> Apontamentos { get; set; }

        public List<string> Colaboradores { get; set; }

        public List<ColaboradoresTarefa> RegistrosColaborador { get; set; }

        /// <summary>
        /// Maps fields directly, substituting DateTime.MinValue for null start or end times;
        /// Apontamentos keeps only apontamentos with coordinates, RegistrosColaborador lists every
        /// colaborador record, and Colaboradores holds only matriculas whose latest record is
        /// Inclusao. Each list is null when the entity's collection is null.
        /// </summary>
        public static TarefaMobile ParseFromTarefa(Tarefa t)
        {
            return new ResumoTarefa
            {
                Id = t.Codigo,
                IdEquipe = t.CodigoEquipe,
                DataHoraInicio = t.DataHoraInicio ?? DateTime.MinValue,
                DataHoraFim = t.DataHoraFim ?? DateTime.MinValue,
                Observacao = t.Observacao,
                IdBairro = t.CodigoBairro,
                IdSetor = t.CodigoSetor,
                IdRegiao = t.CodigoRegiao,
                IdMacroSetor = t.CodigoMacroSetor,
                Status = t.Status.Descricao(),
                Apontamentos = t.ApontamentoTarefas != null ? ApontamentoTarefa.ParseFromApontamento(t.ApontamentoTarefas.ToList()) : null,
                RegistrosColaborador = t.ColaboradoresTarefa != null ? ColaboradoresTarefa.ParseFromTarefaColaborador(t.ColaboradoresTarefa).ToList() : null,
                Colaboradores = t.ColaboradoresTarefa != null ? ColaboradoresTarefa.ParseAtivosFromTarefaColaborador(t.ColaboradoresTarefa).Select(x => x.Matricula).ToList() : null 
            };
        }
    }
}
