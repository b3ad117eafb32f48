/*
 * Answers task and work-record queries for a company by calling the wrapped _servico and filling
 * description fields from the lookup lists returned by the CarregarXEmCache methods, each of which
 * is keyed by codigoEmpresa. Task rows are matched to macro-sector, sector, region, neighbourhood,
 * team and inspector lists by CodigoGrupo. The single-task, device and session lookups pass
 * straight through to _servico.
 */
namespace Dominio.DemandaTarefa.Servicos.Dados
{
    using InfraEstrutura;
    using Contratos.Dados;
    using Contexto.DemandaTarefa.Entidades;
    using ObjetoValor;
    using ObjetoValor.TabelasDinamicas;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        #region Implementação IDemandaTarefaConsultaServicoDados

        public IEnumerable<GridTarefa> CarregarTarefasPorCodigo(List<int> listaCodigos, int codigoEmpresa)
        {
            var tarefas = _servico.CarregarTarefasPorCodigo(listaCodigos, codigoEmpresa);
            var macrosetores = CarregarMacroSetoresEmCache(codigoEmpresa);
            var setores = CarregarSetoresEmCache(codigoEmpresa);
            var regioes = CarregarRegioesEmCache(codigoEmpresa);
            var bairros = CarregarBairrosEmCache(codigoEmpresa);
            var fiscais = CarregarFiscaisEmCache(codigoEmpresa);
            var equipes = CarregarEquipesEmCache(codigoEmpresa);

            // The macro-sector, sector, region, neighbourhood and team joins are inner joins, so a
            // task whose code has no match in any one of these lists is left out of the result.
            // The inspector join is a left join, so a task still appears without a matching
            // inspector. If a lookup list holds two entries with the same CodigoGrupo, the
            // matching task appears once for each entry.
            var listaTarefas = (from t in tarefas
                                join m in macrosetores on t.CodigoMacroSetor equals m.CodigoGrupo
                                join s in setores on t.CodigoSetor equals s.CodigoGrupo
                                join r in regioes on t.CodigoRegiao equals r.CodigoGrupo
                                join b in bairros on t.CodigoBairro equals b.CodigoGrupo
                                join e in equipes on t.CodigoEquipe equals e.CodigoGrupo
                                join fj in fiscais on t.CodigoFiscal equals fj.CodigoGrupo into fLeftJoin
                                from f in fLeftJoin.DefaultIfEmpty()
                                select new GridTarefa()
                                {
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
                                });

            // ToList runs the deferred join once and returns a materialised list, so callers do
            // not repeat the joins each time they enumerate the result.
            return listaTarefas.ToList();
        }

        /// <summary>
        /// This method, and the two that follow, delegate directly to _servico without consulting
        /// any lookup list.
        /// </summary>
        public Tarefa CarregarTarefa(int codigoTarefa)
        {
            return _servico.CarregarTarefa(codigoTarefa);
        }

        public RegistroDispositivoFiscolApp CarregarRegistroDispositivoPorSessaoFiscal(int codigoFiscal)
        {
            return _servico.CarregarRegistroDispositivoPorSessaoFiscal(codigoFiscal);
        }

        public IEnumerable<Contexto.DemandaTarefa.Entidades.FiscolApp.FiscolAppSessao> CarregarSessoesPorRegistrationId(string registrationId)
        {
            return _servico.CarregarSessoesPorRegistrationId(registrationId);
        }

        public IEnumerable<ApontamentoQuantitativoDemanda> CarregarApontamentosDemanda(int codigoDemanda, int codigoEmpresa)
        {
            var apontamentos = _servico.CarregarApontamentosDemanda(codigoDemanda, codigoEmpresa);
            var fiscais = CarregarFiscaisEmCache(codigoEmpresa);

            // Sets Fiscal to the description of the first inspector whose CodigoGrupo equals
            // CodigoFiscal. The ?. operator leaves Fiscal null when no inspector matches.
            apontamentos.ToList().ForEach(q => q.Fiscal = fiscais.FirstOrDefault(f => f.CodigoGrupo == q.CodigoFiscal)?.Descricao);
            // The sequence returned is the one received from _servico, not the list built on the
            // line above.
            return apontamentos;
        }

        #endregion
    }
}
