/*
 * Builds the task grid for one company and date range by taking the rows returned by the wrapped
 * data service and filling in the description of each coded reference from per-company lookup
 * collections. Macro-sector, sector, region, neighborhood and team are inner joins, while the
 * inspector is an outer join, so a missing inspector only leaves its name blank.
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
        /// Each lookup is matched on its CodigoGrupo. A task whose macro-sector, sector, region,
        /// neighborhood or team code has no match is left out of the result, and a code matching
        /// two entries yields two rows for that task.
        /// </summary>
        public IEnumerable<GridTarefa> CarregarTarefasPorPeriodo(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            // The wrapped service supplies the base rows; this method only adds descriptions from
            // the lookups to them.
            IEnumerable<GridTarefa> tarefas = _servico.CarregarTarefasPorPeriodo(codigoEmpresa, dataInicial, dataFinal);

            // All six lookups are loaded for the same company code as the tasks, so codes are
            // resolved only against that company's entries.
            IEnumerable<MacroSetor> macroSetoresCache = CarregarMacroSetoresEmCache(codigoEmpresa);
            IEnumerable<Setor> setoresCache = CarregarSetoresEmCache(codigoEmpresa);
            IEnumerable<Regiao> regioesCache = CarregarRegioesEmCache(codigoEmpresa);
            IEnumerable<Bairro> bairrosCache = CarregarBairrosEmCache(codigoEmpresa);
            IEnumerable<Fiscal> fiscaisCache = CarregarFiscaisEmCache(codigoEmpresa);
            IEnumerable<Equipe> equipesCache = CarregarEquipesEmCache(codigoEmpresa);

            // ToList runs the joins once here, so callers get a fixed list rather than a query
            // that would run again on each enumeration.
            return (from t in tarefas
                                join m in macroSetoresCache on t.CodigoMacroSetor equals m.CodigoGrupo
                                join s in setoresCache on t.CodigoSetor equals s.CodigoGrupo
                                join r in regioesCache on t.CodigoRegiao equals r.CodigoGrupo
                                join b in bairrosCache on t.CodigoBairro equals b.CodigoGrupo
                                join e in equipesCache on t.CodigoEquipe equals e.CodigoGrupo
                                from f in fiscaisCache.Where(f => f.CodigoGrupo == t.CodigoFiscal).DefaultIfEmpty()
                                select new GridTarefa()
                                {
                                    // Codes, status, dates and collaborators are copied from the
                                    // source row. If no inspector has CodigoGrupo equal to the
                                    // task's CodigoFiscal, f is null and Fiscal becomes
                                    // string.Empty, so a task with code 7 and no inspector 7 is
                                    // still listed.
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
                                    Fiscal = f != null ? f.Descricao : string.Empty,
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
                                }).ToList();
        }
    }
}
