/*
 * Builds a task's change history and fills the active collaborators into demand and task grid
 * rows, all from data loaded through _servicoBD. The history method joins change entries to their
 * log headers and users in memory, groups them per log entry, and runs each old and new value
 * through BuscarValorCampo. It keeps only fields whose returned values differ. The two
 * collaborator methods share one rule: for each registration number and demand or task, the newest
 * entry decides, and only Incluiu counts as active. The result is written into the passed-in grid
 * lists as "registration - name" strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Colaborador.Status;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.Dominio.Configuracoes;
using Newtonsoft.Json;
using System.Net.Http;
using InfraEstrutura;
using System.Net.Http.Headers;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Requisicao.Colaborador;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Requisicao.VersaoSistema;
using Dominio.Geral.Especificacoes;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public sealed partial class DemandaTarefaConsultaServicoDadosBD : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        public List<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesTarefa(int codigoTarefa, int codigoEmpresa)
        {
            IEspecificacao<DemandaTarefaLog> espDemandaTarefaLog = Especificacao.DemandaTarefaEspecificacao.CarregarHistoricoAlteracoesTarefa(codigoTarefa, codigoEmpresa);
            // Only the logs matched by the specification are loaded here, with their Alteracoes
            // included; this set is what limits the history to the given task and company.
            var demandatarefalogs = _servicoBD.CarregarPorEspecificacoes(espDemandaTarefaLog, e=>e.Alteracoes).AsQueryable();
            // Users and change entries are loaded with no filter, so the joins below are what
            // restrict the rows to the logs loaded above.
            var usuarios = _servicoBD.CarregarTodos<Usuario>().AsQueryable();
            var alteracoes = _servicoBD.CarregarTodos<DemandaTarefaLogAlteracoes>(d => d.DemandaTarefaLog).AsQueryable();


            // Both joins are inner joins. A change whose log is not in the loaded set is dropped,
            // and so is a log whose CodigoUsuario matches no user. For example, a log with three
            // changes and a known user yields three rows.
            var result = alteracoes.Join(demandatarefalogs, alt => alt.CodigoDemandaTarefaLog, log => log.Codigo, (alt, log) => new { alt, log })
                .Join(usuarios, h => h.log.CodigoUsuario, usr => usr.Codigo, (alt, usr) => new { alt.alt, alt.log, usr }).ToList();

            var retorno = new List<HistoricoAlteracoesDemandaTarefa>();

            if (result != null)
            {
                // Each group becomes one history item, so the output has one entry per log that
                // has at least one joined change.
                var grupo = result.GroupBy(x => x.alt.CodigoDemandaTarefaLog);

                foreach (var log in grupo)
                {
                    // Every row in a group shares the same log and therefore the same user, so the
                    // first row supplies the header fields.
                    var item = log.First();

                    var detalhes = new List<DemandaTarefaLogAlteracoesDetalhes>();

                    foreach (var det in log)
                    {
                        var demlogalteracao = new DemandaTarefaLogAlteracoesDetalhes(det.alt);
                        demlogalteracao.ValorAnteriorTraduzido = BuscarValorCampo(demlogalteracao.ValorAnterior, demlogalteracao.CampoConteudo);
                        demlogalteracao.ValorAtualTraduzido = BuscarValorCampo(demlogalteracao.ValorAtual, demlogalteracao.CampoConteudo);

                        // The comparison is on the returned strings, not the raw values, so a
                        // change that maps to the same text on both sides is hidden.
                        if (demlogalteracao.ValorAnteriorTraduzido != demlogalteracao.ValorAtualTraduzido)
                        {
                            // Changes to these three fields are never added to the details, even
                            // when their values differ.
                            if (demlogalteracao.CampoConteudo == "DataAtribuido" || demlogalteracao.CampoConteudo == "DescricaoMedida"
                                || demlogalteracao.CampoConteudo == "Guid")
                                detalhes.Remove(demlogalteracao);
                            else
                                detalhes.Add(demlogalteracao);
                        }
                            

                    }

                    // A log whose changes were all filtered out is still returned, with an empty
                    // Alteracoes list.
                    var itemretorno = new HistoricoAlteracoesDemandaTarefa()
                    {
                        Alteracoes = detalhes,
                        CodigoTarefa = item.log.CodigoTarefa,
                        CodigoDemandaTarefaLog = item.log.Codigo,
                        Data = item.log.DataHora,
                        NomeUsuario = item.usr.Nome,
                        MotivoAlteracoes = item.log.MotivoAlteracoes

                    };
                    retorno.Add(itemretorno);
                }
            }
            return retorno;
        }

        /// <summary>
        /// Metodo para carregar os colaboradores ativos das demandas
        /// </summary>
        /// <param name="demandas">Lista de demandas</param>
        /// <param name="result">Objeto para retorno dos valores</param>
        private void CarregarColaboradoresAtivosDemandas(IEnumerable<Demanda> demandas, List<GridDemanda> result)
        {
            var ativos = new List<ColaboradoresRelatorioDemanda>();
            // Each list that ChunkBy(1000) returns becomes a separate query, so the number of
            // codes sent in one query is bounded by that argument.
            List<List<Demanda>> busca = demandas.ChunkBy(1000);
            busca.ForEach(itens =>
            {
                // All entries for a demand come back in the query for its own chunk, so grouping
                // inside each chunk gives the same result as grouping across all chunks.
                var colaboradoresDemanda = _servicoBD.CarregarPorEspecificacoes(
                     Dominio.DemandaTarefa.Especificacao.DemandaTarefaEspecificacao.CarregarColaboradoresDemandas(itens.Select(x => x.Codigo).ToList())).ToList();
                // Entries are grouped by registration number and demand, and only the newest entry
                // per collaborator and demand is kept. That collaborator counts as
                // active only when this newest action is Incluiu.
                var colaboradoresAtivos = colaboradoresDemanda.GroupBy(x => new { x.MatriculaColaborador, x.CodigoDemanda }).
                    Select(x => x.OrderByDescending(y => y.DataHora).First()).Where(x => x.TipoAcao == (int)TipoAcoesColadorador.Incluiu).
                    Select(item => new ColaboradoresRelatorioDemanda()
                    {
                        Codigo = item.Codigo,
                        Nome = item.NomeColaborador,
                        DataHora = item.DataHora,
                        Matricula = item.MatriculaColaborador,
                        Tipo = (TipoAcoesColadorador)item.TipoAcao,
                        CodigoDemanda = item.CodigoDemanda
                    }).ToList();

                // Active collaborators from every chunk are gathered here before any grid row is
                // filled.
                ativos.AddRange(colaboradoresAtivos);
            });

            // Each row scans the whole combined list. A row with no active collaborator gets an
            // empty list rather than keeping its previous value.
            result.ForEach(demanda => demanda.Colaboradores = ativos.Where(x => x.CodigoDemanda == demanda.Codigo).Select(x => (x.Matricula + " - " + x.Nome)).ToList());
        }

        /// <summary>
        /// Metodo para carregar os colaboradores ativos das tarefas
        /// </summary>
        /// <param name="tarefas">Lista de tarefas</param>
        /// <param name="retorno">Objeto para retorno dos valores</param>
        private void CarregarColaboradoresAtivosTarefa(List<Tarefa> tarefas, List<GridTarefa> retorno)
        {
            var colaboradoresTarefa = _servicoBD.CarregarPorEspecificacoes(
                 Dominio.DemandaTarefa.Especificacao.DemandaTarefaEspecificacao.CarregarColaboradoresTarefa(tarefas.Select(x => x.Codigo).ToList())).ToList();


            // The same rule as for demands applies here: one entry per registration number and task, the
            // newest by DataHora, kept only if it is Incluiu. The task codes go into a single
            // query, without splitting them into groups.
            var ativos = colaboradoresTarefa.GroupBy(x => new { x.MatriculaColaborador, x.CodigoTarefa }).
                Select(x => x.OrderByDescending(y => y.DataHora).First()).Where(x => x.TipoAcao == (int)TipoAcoesColadorador.Incluiu).
                Select(item => new ColaboradoresRelatorioTarefa()
                {
                    Codigo = item.Codigo,
                    Nome = item.NomeColaborador,
                    DataHora = item.DataHora,
                    Matricula = item.MatriculaColaborador,
                    Tipo = (TipoAcoesColadorador)item.TipoAcao,
                    CodigoTarefa = item.CodigoTarefa
                }).ToList();

            // As with demands, every task row is overwritten, and it gets an empty list when no
            // active entry matches its code.
            retorno.ForEach(tarefa => tarefa.Colaboradores = ativos.Where(x => x.CodigoTarefa == tarefa.Codigo).Select(x => (x.Matricula + " - " + x.Nome)).ToList());
        }
    }
}
