/*
 * Enriches demand grid rows for one company with the descriptions of their macro sector, sector,
 * region, neighbourhood, service type, service subtype and inspector. All seven description
 * collections are loaded once and matched to the demands in memory by code, so the number of rows
 * returned depends on which codes find a match. The result is ordered by priority level and then
 * by opening date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    /// <summary>
    /// Versão com cache da consulta de demandas. Carrega as dimensões (macro setor,
    /// setor, região, bairro, tipo/subtipo de serviço e fiscal) de uma vez só e faz o
    /// "join" em memória.
    /// </summary>
    public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Returns new GridDemanda objects that copy the fields of each input row and add the
        /// looked-up descriptions. The input rows are not modified.
        /// </summary>
        private IEnumerable<GridDemanda> CarregarDemandas(int codigoEmpresa, IEnumerable<GridDemanda> demandas)
        {
            // The seven collections are loaded before the query and are fetched by company code,
            // so a demand can only match descriptions of the company passed in.
            IEnumerable<MacroSetor> macroSetores = CarregarMacroSetoresEmCache(codigoEmpresa);
            IEnumerable<Setor> setores = CarregarSetoresEmCache(codigoEmpresa);
            IEnumerable<ObjetoValor.TabelasDinamicas.Regiao> regioes = CarregarRegioesEmCache(codigoEmpresa);
            IEnumerable<Bairro> bairros = CarregarBairrosEmCache(codigoEmpresa);
            IEnumerable<TipoServico> tiposServicos = CarregarTiposServicosEmCache(codigoEmpresa);
            IEnumerable<SubTipoServico> subTiposServicos = CarregarSubTiposServicosEmCache(codigoEmpresa);
            IEnumerable<Fiscal> fiscais = CarregarFiscaisEmCache(codigoEmpresa);

            // The six plain joins are inner joins: a demand whose macro sector, sector, region,
            // neighbourhood, type or subtype code has no match is left out of the result. A code
            // that matches two entries produces two rows. ToList runs the whole query once, here.
            var listaDemandas = (from demanda in demandas
                                 join macroSetor in macroSetores on demanda.CodigoMacroSetor equals macroSetor.CodigoGrupo
                                 join setor in setores on demanda.CodigoSetor equals setor.CodigoGrupo
                                 join regiao in regioes on demanda.CodigoRegiao equals regiao.CodigoGrupo
                                 join bairro in bairros on demanda.CodigoBairro equals bairro.CodigoGrupo
                                 join tipoServico in tiposServicos on demanda.CodigoTipoServico equals tipoServico.CodigoGrupo
                                 join subTipoServico in subTiposServicos on demanda.CodigoSubTipoServico equals subTipoServico.CodigoGrupo
                                 join fiscalLeftJoin in fiscais on demanda.CodigoFiscal equals fiscalLeftJoin.CodigoGrupo into fLeftJoin
                                 from fiscal in fLeftJoin.DefaultIfEmpty()
                                 select new GridDemanda
                                 {
                                     // Only the inspector uses a left join, so a demand with no
                                     // matching inspector is kept with Fiscal set to "".
                                     // TipoServico joins type and subtype, for example "A" and "B"
                                     // give "A, B". Origem "S" maps to "Sala de Monitoramento" and
                                     // any other value maps to "Responsável".
                                     Codigo = demanda.Codigo,
                                     CodigoMacroSetor = demanda.CodigoMacroSetor,
                                     MacroSetor = macroSetor.Descricao,
                                     CodigoSetor = demanda.CodigoSetor,
                                     Setor = setor.Descricao,
                                     CodigoRegiao = demanda.CodigoRegiao,
                                     Regiao = regiao.Descricao,
                                     CodigoBairro = demanda.CodigoBairro,
                                     Bairro = bairro.Descricao,
                                     CodigoFiscal = demanda.CodigoFiscal,
                                     Fiscal = fiscal != null ? fiscal.Descricao : "",
                                     CodigoTipoServico = demanda.CodigoTipoServico,
                                     CodigoSubTipoServico = demanda.CodigoSubTipoServico,
                                     TipoServico = $"{tipoServico.Descricao}, {subTipoServico.Descricao}",
                                     Operacao = tipoServico.Descricao,
                                     SubTipoServico = subTipoServico.Descricao,
                                     NomeSolicitante = demanda.NomeSolicitante,
                                     EmailSolicitante = demanda.EmailSolicitante,
                                     TelefoneSolicitante = demanda.TelefoneSolicitante,
                                     Observacao = demanda.Observacao,
                                     DataAbertura = demanda.DataAbertura,
                                     DataFechamento = demanda.DataFechamento,
                                     Prioridade = demanda.Prioridade,
                                     Latitude = demanda.Latitude,
                                     Longitude = demanda.Longitude,
                                     Endereco = demanda.Endereco,
                                     Status = demanda.Status,
                                     Origem = demanda.Origem.Equals("S") ? "Sala de Monitoramento" : "Responsável",
                                     CodigoResponsavel = demanda.CodigoResponsavel,
                                     ResponsavelAbertura = demanda.ResponsavelAbertura,
                                     CodigoEmpresa = demanda.CodigoEmpresa,
                                     Apontamentos = demanda.Apontamentos,
                                     QuantidadeApontamentos = demanda.QuantidadeApontamentos,
                                     Colaboradores = demanda.Colaboradores
                                 }).ToList();

            // OrderBy is deferred, so the sort runs each time the returned sequence is enumerated.
            // Rows with equal NivelPrioridade are ordered by DataAbertura, earliest first.
            if (listaDemandas.Count > 0)
                return listaDemandas.OrderBy(x => x.NivelPrioridade).ThenBy(y => y.DataAbertura);

            // This is reached only when no demand survived the joins, and it returns the empty
            // materialized list.
            return listaDemandas;
        }
    }
}
