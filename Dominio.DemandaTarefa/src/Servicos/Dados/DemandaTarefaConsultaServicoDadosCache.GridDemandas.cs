/*
 * Builds the demand grid for one company by taking the raw demand records from the wrapped
 * _servico and adding descriptions from per-company lookup caches. The caches cover macro sectors,
 * sectors, regions, neighbourhoods, service types, subtypes and inspectors. Each lookup is matched
 * to the demand by CodigoGrupo, the flat GridDemanda rows are put into a list, and a non-empty
 * result is sorted by status level, priority level and opening date.
 */
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using InfraEstrutura;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, IDisposable
    {

        #region Remover Caching
        /// <summary>
        /// Returns one GridDemanda per matching combination of demand and lookup entries. A demand
        /// with no match in any of the six inner-joined lookups is left out, while a missing
        /// inspector only blanks the Fiscal column.
        /// </summary>
        public IEnumerable<GridDemanda> CarregarDemandas(int codigoEmpresa)
        {
            // Raw demands come from the wrapped service directly; only the descriptive lookups
            // below are read through the cache helpers, all keyed by the same company code.
            var demandas = _servico.CarregarDemandas(codigoEmpresa);

            // Each lookup is loaded once here, before the query, so the joins below reuse these
            // sequences instead of calling the loaders per demand.
            var macroSetoresEmCache = CarregarMacroSetoresEmCache(codigoEmpresa);
            var setoresEmCache = CarregarSetoresEmCache(codigoEmpresa);

            var regioesEmCache = CarregarRegioesEmCache(codigoEmpresa);
            var bairrosEmCache = CarregarBairrosEmCache(codigoEmpresa);
            var tiposServicosEmCache = CarregarTiposServicosEmCache(codigoEmpresa);
            var subTiposServicosEmCache = CarregarSubTiposServicosEmCache(codigoEmpresa);
            var fiscaisEmCache = CarregarFiscaisEmCache(codigoEmpresa);

            // These are inner joins on six lookups, so if a code occurs twice in one lookup, the
            // demand appears twice in the result. The inspector join uses into/DefaultIfEmpty, so
            // f is null when no cached inspector has the demand's CodigoFiscal.
            var result = (from demanda in demandas
                          join macroSetor in macroSetoresEmCache      on demanda.CodigoMacroSetor equals macroSetor.CodigoGrupo
                          join setor in setoresEmCache                on demanda.CodigoSetor      equals setor.CodigoGrupo
                          join regiao in regioesEmCache               on demanda.CodigoRegiao     equals regiao.CodigoGrupo
                          join bairro in bairrosEmCache               on demanda.CodigoBairro     equals bairro.CodigoGrupo
                          join tipoServico in tiposServicosEmCache    on demanda.CodigoTipoServico equals tipoServico.CodigoGrupo
                          join subTipoServico in subTiposServicosEmCache  on demanda.CodigoSubTipoServico   equals subTipoServico.CodigoGrupo
                          join fiscal in fiscaisEmCache on demanda.CodigoFiscal equals fiscal.CodigoGrupo into fLeftJoin from f in fLeftJoin.DefaultIfEmpty()
                       select new GridDemanda {
                           // TipoServico joins type and subtype with a comma, e.g. "A" and "B"
                           // give "A, B". Origem maps "S" to "Sala de Monitoramento" and any other
                           // value to "Responsável".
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
                           Fiscal = f != null ? f.Descricao : "",
                           CodigoTipoServico = demanda.CodigoTipoServico,
                           CodigoSubTipoServico = demanda.CodigoSubTipoServico,
                           TipoServico = tipoServico.Descricao + ", " + subTipoServico.Descricao,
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
                           Longitude= demanda.Longitude,
                           Endereco = demanda.Endereco,
                           Status = demanda.Status,
                           Origem = demanda.Origem.Equals("S") ? "Sala de Monitoramento" : "Responsável",
                           CodigoResponsavel = demanda.CodigoResponsavel,
                           ResponsavelAbertura = demanda.ResponsavelAbertura,
                           CodigoEmpresa = demanda.CodigoEmpresa,
                           Apontamentos = demanda.Apontamentos,
                           QuantidadeApontamentos = demanda.QuantidadeApontamentos,
                           Colaboradores= demanda.Colaboradores
                       }).ToList();

            // OrderBy is deferred over the materialised list, so sorting runs each time the
            // returned sequence is enumerated. Ties on status level fall back to priority level,
            // then to the earliest opening date first.
            if (result.Count > 0)
                return result.OrderBy(l => l.NivelStatus).ThenBy(l => l.NivelPrioridade).ThenBy(l => l.DataAbertura);
            
            // An empty list is returned as it is, since there is nothing to order.
            return result;

        }
        #endregion
    }
}
