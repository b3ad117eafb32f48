/*
 * Builds grid rows for demandas and tarefas picked by lists of codes. Each method first asks
 * `_servico` for the raw rows, then fills in descriptive text from per-company lookup lists.
 * Demandas are handed to `CarregarDemandas` for that step. Tarefas are joined here against macro
 * setor, setor, região, bairro, equipe and fiscal lists, each matched on `CodigoGrupo`. The same
 * `codigoEmpresa` goes to the data call and to every lookup load, so rows and lookups are always
 * fetched for the same company.
 */
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Fetches the rows for the given codes and passes them, with the same `codigoEmpresa`, to
        /// `CarregarDemandas`, whose result is returned as is.
        /// </summary>
        public IEnumerable<GridDemanda> CarregarGridDemandaPorCodigos(int codigoEmpresa, List<int> codigosDemandas)
        {
            IEnumerable<GridDemanda> demandas = _servico.CarregarGridDemandaPorCodigos(codigoEmpresa, codigosDemandas);

            return CarregarDemandas(codigoEmpresa, demandas);
        }

        /// <summary>
        /// Returns one `GridTarefa` per successful match. It copies the tarefa's own fields and
        /// takes each description from the matching lookup entry.
        /// </summary>
        public IEnumerable<GridTarefa> CarregarGridTarefaPorCodigos(int codigoEmpresa, List<int> codigosTarefas)
        {
            IEnumerable<GridTarefa> tarefas = _servico.CarregarGridTarefaPorCodigos(codigoEmpresa, codigosTarefas);
            // All six lookup lists are loaded for the company up front, even when no tarefa came
            // back.
            IEnumerable<MacroSetor> macroSetores = CarregarMacroSetoresEmCache(codigoEmpresa);
            IEnumerable<Setor> setores = CarregarSetoresEmCache(codigoEmpresa);
            IEnumerable<Regiao> regioes = CarregarRegioesEmCache(codigoEmpresa);
            IEnumerable<Bairro> bairros = CarregarBairrosEmCache(codigoEmpresa);
            IEnumerable<Fiscal> fiscais = CarregarFiscaisEmCache(codigoEmpresa);
            IEnumerable<Equipe> equipes = CarregarEquipesEmCache(codigoEmpresa);

            // This is an inner join. A tarefa whose `CodigoMacroSetor` matches no `CodigoGrupo` is
            // dropped from the result. A `CodigoGrupo` repeated in the lookup yields one row per
            // repetition. The setor, região, bairro and equipe joins below behave the same way.
            var linqJoinGridTarefaMacroSetor = from t in tarefas
                                               join m in macroSetores on t.CodigoMacroSetor equals m.CodigoGrupo
                                               select new
                                               {
                                                   t,
                                                   m
                                               };
            // Each join wraps the previous pair as `t`, so here `t.t` is the tarefa, and every
            // later join adds one more `.t` in front of it.
            var linqJoinGridTarefaMacroSetorSetor = from t in linqJoinGridTarefaMacroSetor
                                                    join s in setores on t.t.CodigoSetor equals s.CodigoGrupo
                                                    select new
                                                    {
                                                        t,
                                                        s
                                                    };

            var linqJoinGridTarefaMacroSetorSetorRegiao = from t in linqJoinGridTarefaMacroSetorSetor
                                                          join r in regioes on t.t.t.CodigoRegiao equals r.CodigoGrupo
                                                          select new
                                                          {
                                                              t,
                                                              r
                                                          };

            var linqJoinGridTarefaMacroSetorSetorRegiaoBairro = from t in linqJoinGridTarefaMacroSetorSetorRegiao
                                                                join b in bairros on t.t.t.t.CodigoBairro equals b.CodigoGrupo
                                                                select new
                                                                {
                                                                    t,
                                                                    b
                                                                };

            var linqJoinGridTarefaMacroSetorSetorRegiaoBairroEquipe = from t in linqJoinGridTarefaMacroSetorSetorRegiaoBairro
                                                                        join e in equipes on t.t.t.t.t.CodigoEquipe equals e.CodigoGrupo
                                                                        select new
                                                                        {
                                                                            t,
                                                                            e
                                                                        };

            // Fiscal is the only left join. `DefaultIfEmpty` yields a null `f` when no fiscal
            // matches, so the tarefa is kept instead of dropped. The mapping below then sets
            // `Fiscal` to an empty string and leaves `CodigoFiscal` as it came.
            var linqLeftJoinGridTarefaMacroSetorSetorRegiaoBairroEquipeFiscal = from t in linqJoinGridTarefaMacroSetorSetorRegiaoBairroEquipe
                                                                                join f in fiscais on t.t.t.t.t.t.CodigoFiscal equals f.CodigoGrupo into fLeftJoin
                                                                                from f in fLeftJoin.DefaultIfEmpty()
                                                                                select new
                                                                                {
                                                                                    t,
                                                                                    f
                                                                                };



            var gridTarefas = from t in linqLeftJoinGridTarefaMacroSetorSetorRegiaoBairroEquipeFiscal
                              select new GridTarefa()
                              {
                                  // The tarefa sits at `t.t.t.t.t.t.t`, and each lookup sits one
                                  // level shallower for every join made after it. For example,
                                  // bairro is joined fourth of six and is reached as `t.t.t.b`,
                                  // while equipe, joined fifth, is `t.t.e`. Adding or reordering a
                                  // join shifts every one of these paths.
                                  Codigo = t.t.t.t.t.t.t.Codigo,
                                  CodigoMacroSetor = t.t.t.t.t.t.t.CodigoMacroSetor,
                                  MacroSetor = t.t.t.t.t.t.m.Descricao,
                                  CodigoSetor = t.t.t.t.t.t.t.CodigoSetor,
                                  Setor = t.t.t.t.t.s.Descricao,
                                  CodigoRegiao = t.t.t.t.t.t.t.CodigoRegiao,
                                  Regiao = t.t.t.t.r.Descricao,
                                  CodigoBairro = t.t.t.t.t.t.t.CodigoBairro,
                                  Bairro = t.t.t.b.Descricao,
                                  CodigoFiscal = t.t.t.t.t.t.t.CodigoFiscal,
                                  Fiscal = (t.f != null) ? t.f.Descricao : "",
                                  Status = t.t.t.t.t.t.t.Status,
                                  NomeStatus = t.t.t.t.t.t.t.NomeStatus,
                                  CodigoEquipe = t.t.t.t.t.t.t.CodigoEquipe,
                                  Equipe = t.t.e.Descricao,
                                  QuantidadeApontamentos = t.t.t.t.t.t.t.QuantidadeApontamentos,
                                  StatusAgendamento = t.t.t.t.t.t.t.StatusAgendamento,
                                  DataHoraInicio = t.t.t.t.t.t.t.DataHoraInicio,
                                  DataHoraFim = t.t.t.t.t.t.t.DataHoraFim,
                                  CodigoEmpresa = t.t.t.t.t.t.t.CodigoEmpresa,
                                  Observacao = t.t.t.t.t.t.t.Observacao,
                                  Colaboradores = t.t.t.t.t.t.t.Colaboradores
                              };

            // The joins are deferred LINQ queries. `ToList` runs the whole chain once here, so
            // callers who enumerate the result several times don't repeat the joins.
            return gridTarefas.ToList();
        }
    }
}
