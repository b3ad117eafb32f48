/*
 * Builds spreadsheet-ready task report rows for one company. It takes the raw rows from
 * _servico.CarregarRelatorioTarefaExcel and fills in descriptions from six lookup lists, each
 * loaded for the same company. Rows are matched on each lookup's CodigoGrupo, and the result is
 * returned as a fully built list.
 */
using System.Collections.Generic;
using Dominio.DemandaTarefa.Contratos.Dados;
using System.Linq;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
	public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, System.IDisposable
	{
        #region Implementação Tarefa X Fiscal

        /// <summary>
        /// Each result row copies the task's codes and adds the matching description from each
        /// lookup list.
        /// </summary>
        public IEnumerable<RelatorioTarefaExcel> CarregarRelatorioTarefaExcel(int codigoEmpresa, List<int> listaTarefas)
        {
            // Raw rows for the requested tasks; the lookups below only add description text to
            // them.
            var listaRelatorio = _servico.CarregarRelatorioTarefaExcel(codigoEmpresa, listaTarefas);
            var macroSetores = CarregarMacroSetoresEmCache(codigoEmpresa);
            var setores = CarregarSetoresEmCache(codigoEmpresa);
            var regioes = CarregarRegioesEmCache(codigoEmpresa);
            var bairros = CarregarBairrosEmCache(codigoEmpresa);
            var fiscais = CarregarFiscaisEmCache(codigoEmpresa);
            var equipes = CarregarEquipesEmCache(codigoEmpresa);

            // The first five joins are inner joins, so a task is dropped if its macro sector,
            // sector, region, neighbourhood or team code has no match. A code that matches two
            // entries in one lookup gives two output rows. The fiscal join is a left join, so
            // tasks with no fiscal match are kept.
            var resultado = (from tarefa in listaRelatorio
                             join macroSetor in macroSetores
                             on tarefa.CodigoMacroSetor equals macroSetor.CodigoGrupo

                             join setor in setores
                             on tarefa.CodigoSetor equals setor.CodigoGrupo

                             join regiao in regioes
                             on tarefa.CodigoRegiao equals regiao.CodigoGrupo

                             join bairro in bairros
                             on tarefa.CodigoBairro equals bairro.CodigoGrupo

                             join equipe in equipes
                             on tarefa.CodigoEquipe equals equipe.CodigoGrupo


                             join fiscal in fiscais
                             on tarefa.CodigoFiscal equals fiscal.CodigoGrupo
                             into fLeftJoin

                             from fiscal in fLeftJoin.DefaultIfEmpty()
                             select new RelatorioTarefaExcel()
                             {
                                 // Codes come from the task row and descriptions from the matched
                                 // lookups. Fiscal becomes an empty string when the left join
                                 // found no entry.
                                 CodigoTarefa = tarefa.CodigoTarefa,
                                 CodigoMacroSetor = tarefa.CodigoMacroSetor,
                                 MacroSetor = macroSetor.Descricao,
                                 CodigoSetor = tarefa.CodigoSetor,
                                 Setor = setor.Descricao,
                                 CodigoRegiao = tarefa.CodigoRegiao,
                                 Regiao = regiao.Descricao,
                                 CodigoBairro = tarefa.CodigoBairro,
                                 Bairro = bairro.Descricao,
                                 CodigoFiscal = tarefa.CodigoFiscal,
                                 Fiscal = fiscal != null ? fiscal.Descricao : "",
                                 Status = tarefa.Status,
                                 CodigoEquipe = tarefa.CodigoEquipe,
                                 Equipe = equipe.Descricao,
                                 DataInicio = tarefa.DataInicio,
                                 DataFim = tarefa.DataFim
                             }).ToList();
            // ToList runs all the joins once, here, and the caller gets a list that is already
            // built.
            return resultado;
        }
        #endregion
	}
}
