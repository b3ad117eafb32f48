/*
 * Converts DemandaColaborador entities into response records and derives which matriculas are
 * currently active on a demanda.
 */
using System.Linq;
using Aplicacao.Geral.Componente.Utils;
using System;
using System.Collections.Generic;

namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta
{
    public class ColaboradoresDemanda
    {
        public long Id { get; set; }

        public long IdDemanda { get; set; }

        public string Matricula { get; set; }

        public DateTime DataHora { get; set; }

        public string Key { get; set; }

        public string Tipo { get; set; }

        /// <summary>
        /// Maps each entity one to one; Tipo is the description of TipoAcao cast to
        /// TipoAcoesColadorador, or an empty string when TipoAcao is zero or negative.
        /// </summary>
        public static IEnumerable<ColaboradoresDemanda> ParseFromTarefaColaborador(IEnumerable<Contexto.DemandaTarefa.Entidades.DemandaColaborador> lista)
        {
            return lista.Select(x => new ColaboradoresDemanda()
            {
                Id = x.Codigo,
                IdDemanda = x.CodigoDemanda,
                DataHora = x.DataHora,
                Matricula = x.MatriculaColaborador,
                Key = x.Guid,
                Tipo = x.TipoAcao > 0 ? ((Enumeradores.TipoAcoesColadorador)x.TipoAcao).Descricao():string.Empty
            }).ToList();
        }

        /// <summary>
        /// Groups records by Matricula and keeps each group's latest DataHora; the person counts as
        /// active only if that latest record's Tipo is Inclusao, so a later record of any other
        /// type removes them. Equal timestamps resolve to the first in input order, since
        /// OrderByDescending is stable.
        /// </summary>
        public static IEnumerable<ColaboradoresDemanda> ParseAtivosFromTarefaColaborador(IEnumerable<Contexto.DemandaTarefa.Entidades.DemandaColaborador> lista)
        {
            return ParseFromTarefaColaborador(lista).GroupBy(x => x.Matricula).Select(x => x.OrderByDescending(y => y.DataHora).First()).Where(x => x.Tipo == Enumeradores.TipoAcoesColadorador.Inclusao.Descricao()).ToList();
        }
    }
}
