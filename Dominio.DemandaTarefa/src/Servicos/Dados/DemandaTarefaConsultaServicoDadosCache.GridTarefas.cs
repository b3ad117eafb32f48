/*
 * Builds the task grid rows for one company. The wrapped service supplies the raw tasks, and
 * lookup lists of macro sectors, sectors, regions, neighbourhoods, inspectors and teams are joined
 * to them to fill in the description for each code. The result is turned into a list before it is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.Entidades;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        #region Métodos Públicos

        /// <summary>
        /// Yields one GridTarefa for each matching combination of a task and its lookup rows, so
        /// the count is not tied strictly to the number of tasks.
        /// </summary>
        public IEnumerable<GridTarefa> CarregarTarefas(int codigoEmpresa)
        {
            var tarefas = _servico.CarregarTarefas(codigoEmpresa);

            // All six lookup lists are loaded for the same company code as the tasks and are
            // matched on their CodigoGrupo.
            var macroSetores = CarregarMacroSetoresEmCache(codigoEmpresa);
            var setores = CarregarSetoresEmCache(codigoEmpresa);
            var regioes = CarregarRegioesEmCache(codigoEmpresa);
            var bairros = CarregarBairrosEmCache(codigoEmpresa);
            var fiscais = CarregarFiscaisEmCache(codigoEmpresa);
            var equipes = CarregarEquipesEmCache(codigoEmpresa);

            #region Join

            // The first five joins are inner joins. A task whose macro sector, sector, region,
            // neighbourhood or team code has no match is dropped, and a code listed twice yields
            // two rows. Only the inspector join uses DefaultIfEmpty, so a task with no matching
            // inspector is kept with an empty Fiscal.
            var tarefasJoin = from t in tarefas
                              join m in macroSetores on t.CodigoMacroSetor equals m.CodigoGrupo
                              join s in setores on t.CodigoSetor equals s.CodigoGrupo
                              join r in regioes on t.CodigoRegiao equals r.CodigoGrupo
                              join b in bairros on t.CodigoBairro equals b.CodigoGrupo
                              join e in equipes on t.CodigoEquipe equals e.CodigoGrupo
                              join f in fiscais on t.CodigoFiscal equals f.CodigoGrupo into fLeftJoin
                              from f in fLeftJoin.DefaultIfEmpty()
                              select new GridTarefa {
                                  Codigo = t.Codigo,
                                  CodigoMacroSetor = t.CodigoMacroSetor,
                                  MacroSetor = m.Descricao,
                                  CodigoSetor = t.CodigoSetor,
                                  Setor = s.Descricao,
                                  CodigoRegiao = t.CodigoRegiao,
                                  Regiao = r.Descricao,
                                  CodigoBairro = t.CodigoBairro,
                                  Bairro = b.Descricao,
                                  CodigoFiscal = t.CodigoFiscal,
                                  Fiscal = f != null ? f.Descricao : "",
                                  Status = t.Status,
                                  NomeStatus = t.NomeStatus,
                                  CodigoEquipe = t.CodigoEquipe,
                                  Equipe = e.Descricao,
                                  QuantidadeApontamentos = t.QuantidadeApontamentos,
                                  StatusAgendamento = t.StatusAgendamento,
                                  DataHoraInicio = t.DataHoraInicio,
                                  DataHoraFim = t.DataHoraFim,
                                  CodigoEmpresa = t.CodigoEmpresa,
                                  Observacao = t.Observacao,
                                  Colaboradores = t.Colaboradores
                              };

            #endregion

            // ToList runs the query once here, so callers that enumerate the result repeatedly do
            // not repeat the joins.
            return tarefasJoin.ToList();
        }

        #endregion
    }
}
