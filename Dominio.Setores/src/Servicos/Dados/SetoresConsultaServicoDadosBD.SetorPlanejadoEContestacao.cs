/*
 * Loads a sector's planned routes for a date and the sector's contestations for a date, reshaping
 * the loaded entity graphs before returning them. CarregarSetorPlanejado first reads fulfillment
 * records for the sector and date and, if there are any, returns exactly those routes. Otherwise
 * it falls back to the sector's routes, filtered by status or activation window and then by a
 * weekly schedule read through a Dapper query. CarregarContestacao keeps only the unapproved
 * stretches of each contestation, fills each stretch description from a justification lookup and
 * attaches history attachments. Both methods use the partial class's _servicoBD, and the schedule
 * lookup also uses _repositoryDapper.
 */
using Contexto.Setores.Entidades;
using Dominio.Geral.Especificacoes;
using Dominio.Setores.Contratos.Dados;
using Dominio.Setores.Enumeradores;
using System;
using System.Linq;
using System.Collections.Generic;
using Dominio.Setores.ObjetoValor;
using Dominio.Setores.Especificacao;
using InfraEstrutura;
using InfraEstrutura.Geral.Dominio.Contexto;
using Contexto.Setores.DB;
using System.Linq.Expressions;
using InfraEstrutura.Dapper;
using Dominio.Setores.Query;

namespace Dominio.Setores.Servicos.Dados
{
    internal partial class SetoresConsultaServicoDadosBD : ISetoresConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// The two paths shape results differently: the fulfillment path keeps only pacmans with
        /// Ativo "T", while the fallback also sorts stretch points and clears back references.
        /// </summary>
        public IEnumerable<SetorRota> CarregarSetorPlanejado(int codigoSetor, DateTime data)
        {
            // Materialized once so that Any and the later Select read the same list instead of
            // querying again.
            var setorCumprimento = _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarSetoresCumprimentos(codigoSetor, data)).ToList();

            // Se SetorCumprimento estiver preenchido traz as rotas nele.
            if (setorCumprimento.Any())
            {
                // Pega apenas os codigos definidos no cumprimento
                var codigosRotas = setorCumprimento.Select(x => x.CodigoRota).Distinct().ToList();

                // Passa o código das rotas para a especificação que consulta as rotas e os pacmans
                var retorno = _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarRotas(codigosRotas),
                    x => x.SetorRotaTrecho.Select(y => y.SetorRotaTrechoPonto),
                    z => z.Pacmans).ToList();

                // Ordena o setorRotaTrecho de acordo com o valor do campo sequencia.
                // Remove os pacmans do tipo "Deslocamento"               
                retorno.ForEach(x =>
                {
                    // Only the stretches are sorted on this path, and their SetorRotaTrechoPonto
                    // keep their loaded order.
                    x.SetorRotaTrecho = x.SetorRotaTrecho.OrderBy(z => z.Sequencia)
                          .ToList();

                    x.Pacmans =
                   x.Pacmans
                   .Where(y => y.Ativo.Equals("T") && !y.Tipo.Equals(Enumeradores.TipoColeta.Deslocamento.Descricao()))
                   .ToList();
                });

                // Returning here means the fallback never runs once fulfillment rows exist, even
                // if CarregarRotas finds none of their routes.
                return retorno;
            }

            // Caso não encontre as rotas no SetorCumprimento realiza outra consulta.
            var especificacaoRota = SetoresEspecificacao.CarregarSetorRotaPorCodigo(codigoSetor);
            var resultRotas = _servicoBD.CarregarPorEspecificacoes(especificacaoRota,
                                            x => x.SetorRotaTrecho.Select(y => y.SetorRotaTrechoPonto),
                                            z => z.Pacmans)
                                        .ToList();


            // A route passes if it is active and not deleted, or if its window covers the day. For
            // data 10 Mar 00:00 the cutoff is 10 Mar 23:59, so it needs no last activation or one
            // by then, plus a deactivation on or after 10 Mar 00:00. A null DataHoraUltDesativacao
            // makes the lifted >= false.
            var rotasAtivas = resultRotas
                .Where(x => ((x.Ativo.Equals("T") && x.Apagado.Equals("F"))
                        || ((!x.DataHoraUltAtivacao.HasValue || x.DataHoraUltAtivacao <= data.AddDays(1).AddMinutes(-1)) && x.DataHoraUltDesativacao >= data))).ToList();

            if (rotasAtivas != null && rotasAtivas.Any())
            {
                // Passes route codes, not sector codes, despite the parameter name of
                // CarregarAgendaRotas.
                var agendaRotas = CarregarAgendaRotas(rotasAtivas.Select(x => x.Codigo).ToList());


                // When no schedule rows come back, every route that passed the status filter is
                // kept.
                if (agendaRotas != null && agendaRotas.Any())
                {
                    // Se a rota não estiver válida para hoje irá tirar da lista
                    var foraAgenda = agendaRotas.Where(x =>
                        (x.Segunda.Equals("T") && data.DayOfWeek != System.DayOfWeek.Monday || x.Segunda.Equals("F")) &&
                        (x.Terca.Equals("T") && data.DayOfWeek != System.DayOfWeek.Tuesday || x.Terca.Equals("F")) &&
                        (x.Quarta.Equals("T") && data.DayOfWeek != System.DayOfWeek.Wednesday || x.Quarta.Equals("F")) &&
                        (x.Quinta.Equals("T") && data.DayOfWeek != System.DayOfWeek.Thursday || x.Quinta.Equals("F")) &&
                        (x.Sexta.Equals("T") && data.DayOfWeek != System.DayOfWeek.Friday || x.Sexta.Equals("F")) &&
                        (x.Sabado.Equals("T") && data.DayOfWeek != System.DayOfWeek.Saturday || x.Sabado.Equals("F")) &&
                        (x.Domingo.Equals("T") && data.DayOfWeek != System.DayOfWeek.Sunday || x.Domingo.Equals("F"))).Select(e => e.CodigoRota);

                    // foraAgenda is a deferred query, so it is evaluated by Any and again by each
                    // Contains call.
                    if (foraAgenda != null && foraAgenda.Any())
                        rotasAtivas = rotasAtivas.Where(x => !foraAgenda.Contains(x.Codigo)).ToList();
                }


                // Ordena o setorRotaTrecho de acordo com o valor do campo sequencia, ordena tb o SetorRotaTrechoPonto de cada trecho.
                // Remove os pacmans do tipo "Deslocamento" da lista.               
                rotasAtivas.AsParallel().ForAll(x =>
                {
                    // Each parallel iteration only reassigns properties of its own route, so
                    // iterations share no written state.
                    x.SetorRotaTrecho = x.SetorRotaTrecho.OrderBy(c => c.Sequencia)
                          .ToList();

                    // Unlike the fulfillment path, inactive pacmans are not filtered out here.
                    x.Pacmans =
               x.Pacmans
               .Where(y => !y.Tipo.Equals(Enumeradores.TipoColeta.Deslocamento.Descricao()))
               .ToList();

                    // Remove os loops porque as duas entidades se adicionam referenciaMutua,
                    // metodo ##refListLoopHandling="Ignore"## no modelEntity.tst não resolvia esse caso.
                    x.SetorRotaTrecho.AsParallel().ForAll(item =>
                    {
                        // Points are sorted before their back references are cleared, and each
                        // stretch is also handled in parallel.
                        item.SetorRotaTrechoPonto = item.SetorRotaTrechoPonto.OrderBy(c => c.Sequencia).ToList();

                        // Clearing SetorRota and each point's SetorRotaTrecho leaves only
                        // parent-to-child links.
                        item.SetorRota = null;
                        item.SetorRotaTrechoPonto.ToList().ForEach(z => z.SetorRotaTrecho = null);
                    }
                     );
                    // Pacmans lose their route back reference only on this path.
                    x.Pacmans.ToList().ForEach(y => y.SetorRota = null);
                }
                 );
            }
            // The result can be an empty list when no route passes the filters.
            return rotasAtivas;
        }

        private IEnumerable<SetorRotaAgenda> CarregarAgendaRotas(IEnumerable<int> codigosSetores)
        {
            // Duplicates are dropped before joining, e.g. [5, 7, 5] becomes "5,7".
            codigosSetores = codigosSetores.Distinct();

            // The codes are inserted into the QueryAgendaRotas template as a comma-separated list.
            // The only caller passes a non-empty list.
            var queryString = string.Format(Query.Query.QueryAgendaRotas, string.Join(",", codigosSetores));

            return _repositoryDapper.GetList<SetorRotaAgenda>(queryString, null, true);
        }

        /// <summary>
        /// Eager-loads histories with their stretches, routes, users and companies, plus the
        /// stretches and the responsible party. It returns one ContestacaoOV per contestation, or
        /// an empty list when none match.
        /// </summary>
        public List<ContestacaoOV> CarregarContestacao(int codigoSetor, DateTime data)
        {
            var contestacaoPorData = _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarContestacaoPorDataECodigoSetor(codigoSetor, data),
                x => x.ContestacaoHistorico.Select(y => y.ContestacaoHistoricoTrecho.Select(z => z.ContestacaoTrecho.SetorRotaPacman.SetorRota)),
                 x => x.ContestacaoHistorico.Select(y => y.Usuario.Empresa),
                 x => x.ContestacaoTrecho.Select(y => y.SetorRotaPacman.SetorRota),
                 x => x.Responsavel
                ).ToList();

            if (contestacaoPorData != null && contestacaoPorData.Any())
            {
                var listaRetorno = new List<ContestacaoOV>();

                contestacaoPorData.ForEach(contestacao =>
                {
                    // Overwrites the loaded entity's own collection, so the returned contestation
                    // only shows stretches with Aprovado "F".
                    contestacao.ContestacaoTrecho
                        = contestacao.ContestacaoTrecho
                        .Where(x => x.Aprovado == "F")
                        .ToList();

                    listaRetorno.Add(CarregarItensContestacao(contestacao, codigoSetor, data));
                });
                return listaRetorno;
            }

            return new List<ContestacaoOV>();
        }

        private ContestacaoOV CarregarItensContestacao(Contestacao contestacao, int codigoSetor, DateTime data)
        {
            var contestacaoOv = new ContestacaoOV { Contestacao = contestacao };

            // Each remaining stretch gets its Descricao filled in place by
            // CarregarTrechosContestacao.
            contestacaoOv.Contestacao.ContestacaoTrecho.ToList().ForEach(trecho =>
                CarregarTrechosContestacao(trecho, codigoSetor, data)
            );

            // Sorts histories oldest first by DataCadastro. A null history stays null and skips
            // the attachment step.
            contestacaoOv.Contestacao.ContestacaoHistorico = contestacaoOv.Contestacao.ContestacaoHistorico?.OrderBy(x => x.DataCadastro).ToList();

            if (contestacaoOv.Contestacao.ContestacaoHistorico != null && contestacaoOv.Contestacao.ContestacaoHistorico.Any())
                CarregarHistoricoContestacao(contestacaoOv.Contestacao);

            return contestacaoOv;
        }

        private void CarregarHistoricoContestacao(Contestacao contestacao)
        {
            // Reads every ContestacaoHistoricoAnexo, then matches them to each history entry by
            // CodigoHistorico in memory.
            var contestacaoAnexo = _servicoBD.CarregarTodos<ContestacaoHistoricoAnexo>().AsEnumerable();

            contestacao.ContestacaoHistorico.ToList().ForEach(hist =>
           {
               var anexos = contestacaoAnexo
                   .Where(x => x.CodigoHistorico == hist.Codigo).ToList();

               // A history entry with no matching attachments keeps whatever collection it already
               // had.
               if (anexos != null && anexos.Count > 0)
                   hist.ContestacaoHistoricoAnexo = anexos;
           });
        }

        private void CarregarTrechosContestacao(ContestacaoTrecho trecho, int codigoSetor, DateTime data)
        {
            // Stretches with a null or non-positive code keep their Descricao unchanged.
            if (trecho.CodigoTrecho != null && trecho.CodigoTrecho > 0)
            {
                // pega o descricaoJustificativa + Observacao
                var result = _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarJustificativaPorTrecho(trecho.CodigoTrecho.Value, data, codigoSetor));

                if (result != null && result.Any())
                {
                    // Uses only the first match, joined as justification then observation, e.g.
                    // "Chuva" and "Rua alagada" become "Chuva - Rua alagada".
                    trecho.Descricao = result.FirstOrDefault().DescricaoJustificativa + " - " + result.FirstOrDefault().Observacao;
                }
            }
        }
    }
}
