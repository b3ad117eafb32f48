/*
 * Full response view of a demanda, extending DemandaMobile with location, requester, dates,
 * service types, priority, status, apontamentos and collaborators. ParseFromDemanda reads a
 * Demanda entity, converts coordinates and enums, and delegates the child lists to
 * ApontamentoDemanda.ParseFromApontamento and the two ColaboradoresDemanda methods.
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
    public class ResumoDemanda : DemandaMobile
    {
        public string Descricao { get; set; }

        public long IdRegiao { get; set; }

        public long IdMacroSetor { get; set; }

        public long IdSetor { get; set; }

        public long IdBairro { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string Endereco { get; set; }

        public string NomeSolicitante { get; set; }

        public string EmailSolicitante { get; set; }

        public string TelefoneSolicitante { get; set; }

        /// <summary>
        /// Serialized through Iso8601DateTimeConvertor; DataHoraExecucao below is null when the
        /// entity's DataFechamento is null.
        /// </summary>
        [JsonConverter(typeof(Iso8601DateTimeConvertor))]
        public DateTime DataHoraChamado { get; set; }

        [JsonConverter(typeof(Iso8601DateTimeConvertor))]
        public DateTime? DataHoraExecucao { get; set; }
        
        public long IdTipoServico { get; set; }

        public long IdSubTipoServico { get; set; }

        public Enumeradores.TiposPrioridadesDemanda Prioridade { get; set; }

        public string Status { get; set; }

        public string Key { get; set; }

        public List<ApontamentoDemanda> Apontamentos { get; set; }

        /// <summary>
        /// Matriculas of collaborators whose latest record is an Inclusao, while
        /// RegistrosColaborador keeps every record.
        /// </summary>
        public List<string> Colaboradores { get; set; }

        public List<ColaboradoresDemanda> RegistrosColaborador { get; set; }

        /// <summary>
        /// Requires DataAbertura, Latitude and Longitude to have values, since .Value is read on
        /// each; coordinates are divided by 1e6. Prioridade is converted from the entity's value
        /// through GetValueFromDescriptionEnum, and Status through Descricao(). Each child list is
        /// null when its source collection is null. Returns the built ResumoDemanda typed as
        /// DemandaMobile.
        /// </summary>
        public static DemandaMobile ParseFromDemanda(Demanda s)
        {
            // ColaboradoresDemanda is passed to both colaborador methods, so it is enumerated
            // twice: once for all records and once for the active matriculas.
            return new ResumoDemanda
            {
                Id = s.Codigo,
                DataHoraChamado = s.DataAbertura.Value,
                DataHoraExecucao = s.DataFechamento,
                Descricao = s.Observacao,
                Key = s.Guid,
                IdRegiao = s.CodigoRegiao,
                IdMacroSetor = s.CodigoMacroSetor,
                IdSetor = s.CodigoSetor,
                IdBairro = s.CodigoBairro,
                Latitude = (double)s.Latitude.Value / 1e6,
                Longitude = (double)s.Longitude.Value / 1e6,
                Endereco = s.Endereco,
                NomeSolicitante = s.NomeSolicitante,
                TelefoneSolicitante = s.TelefoneSolicitante,
                EmailSolicitante = s.EmailSolicitante,
                IdTipoServico = s.CodigoTipoServico,
                IdSubTipoServico = s.CodigoSubTipoServico,
                Prioridade = s.Prioridade.GetValueFromDescriptionEnum<Enumeradores.TiposPrioridadesDemanda>(),
                Apontamentos = s.ApontamentoDemandas != null ? ApontamentoDemanda.ParseFromApontamento(s.ApontamentoDemandas.ToList()) : null,
                RegistrosColaborador = s.ColaboradoresDemanda != null ? ColaboradoresDemanda.ParseFromTarefaColaborador(s.ColaboradoresDemanda).ToList() : null,
                Colaboradores = s.ColaboradoresDemanda != null ? ColaboradoresDemanda.ParseAtivosFromTarefaColaborador(s.ColaboradoresDemanda).Select(x => x.Matricula).ToList() : null,
                Status = s.Status.Descricao()
            };
        }
    }
}
