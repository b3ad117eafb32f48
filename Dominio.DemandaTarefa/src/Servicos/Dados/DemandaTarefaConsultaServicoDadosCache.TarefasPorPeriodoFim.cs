/*
 * Fetches a company's tasks for a date range from _servico, then fills in each task's grouping
 * descriptions from lookup lists loaded for the same company through the cache helpers. The tasks
 * are joined in memory against those lists by group code and returned as a new list of GridTarefa
 * rows.
 */
using System;
using System.Linq;
using Contexto.DemandaTarefa.Entidades;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.FiltrosPesquisa;
using System.Collections.Generic;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        #region Métodos Públicos

        public IEnumerable<GridTarefa> CarregarTarefasPorPeriodoFim(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            // The date range is passed straight through; this method does no date filtering of its
            // own.
            IEnumerable<GridTarefa> tarefas = _servico.CarregarTarefasPorPeriodoFim(codigoEmpresa,dataInicial,  dataFinal);

            // Each lookup list is loaded by company code, so descriptions can only come from that
            // company's groups, matched on CodigoGrupo.
            IEnumerable<MacroSetor> macroSetores = CarregarMacroSetoresEmCache(codigoEmpresa);
            IEnumerable<Setor> setores = CarregarSetoresEmCache(codigoEmpresa);
            IEnumerable<Regiao> regioes = CarregarRegioesEmCache(codigoEmpresa);
            IEnumerable<Bairro> bairros = CarregarBairrosEmCache(codigoEmpresa);
            IEnumerable<Fiscal> fiscais = CarregarFiscaisEmCache(codigoEmpresa);
            IEnumerable<Equipe> equipes = CarregarEquipesEmCache(codigoEmpresa);

            // The first five joins are inner joins: a task whose macro-sector, sector, region,
            // neighbourhood or team code has no matching CodigoGrupo is dropped from the result. A
            // code that matches two lookup entries yields the task twice. Only the fiscal join is
            // a left join, so tasks without a matching fiscal are kept.
            var query = from t in tarefas
                        join m in macroSetores on t.CodigoMacroSetor equals m.CodigoGrupo
                        join s in setores on t.CodigoSetor equals s.CodigoGrupo
                        join r in regioes on t.CodigoRegiao equals r.CodigoGrupo
                        join b in bairros on t.CodigoBairro equals b.CodigoGrupo
                        join e in equipes on t.CodigoEquipe equals e.CodigoGrupo                        
                        join f in fiscais on t.CodigoFiscal equals f.CodigoGrupo into fLeftJoin
                        from f in fLeftJoin.DefaultIfEmpty()
                        select new GridTarefa
                        {
                            // Codes and other task fields are copied from the source row, and
                            // descriptions come from the joined lookups. Fiscal becomes an empty
                            // string when no fiscal matched, since f is then null.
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
                            Fiscal = f == null ? "" : f.Descricao,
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

            // ToList runs the joins once here, so callers get a fixed list instead of a query that
            // would redo the joins on every enumeration.
            return query.ToList();
        }

        #endregion
    }
}
