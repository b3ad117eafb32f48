/*
 * Builds the rows of the Excel demand report for one company. Raw report records come from the
 * wrapped service, and the company's cached lookup lists supply the descriptive names for them.
 * Each record is matched on its codes to macro sector, sector, region, neighborhood, service type
 * and subtype, and optionally to an inspector. It is then projected into a new
 * RelatorioDemandaExcel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        #region [Relatório de Demandas Excel]

        /// <summary>
        /// Both codigoEmpresa and listaDemandas are passed straight to the wrapped service.
        /// codigoEmpresa also selects which cached lookup lists are loaded, so the names always
        /// come from the same company as the records.
        /// </summary>
        public IEnumerable<RelatorioDemandaExcel> CarregarRelatorioDemandasExcel(int codigoEmpresa, List<int> listaDemandas)
        {
            // These records carry only codes. Every description in the report comes from the joins
            // below.
            var relatorio             = _servico.CarregarRelatorioDemandasExcel(codigoEmpresa, listaDemandas);
            var macroSetores = CarregarMacroSetoresEmCache(codigoEmpresa);
            var setores = CarregarSetoresEmCache(codigoEmpresa);
            var regioes = CarregarRegioesEmCache(codigoEmpresa);
            var bairros = CarregarBairrosEmCache(codigoEmpresa);
            var tiposServicos = CarregarTiposServicosEmCache(codigoEmpresa);
            var subTiposServicos = CarregarSubTiposServicosEmCache(codigoEmpresa);
            var fiscais = CarregarFiscaisEmCache(codigoEmpresa); // Deve ser o ultimo Enumerable da consulta
            // The first six joins are inner joins. A record whose code has no entry in one of
            // those lists is left out of the report, and a code listed twice yields the record
            // twice. The inspector join uses a group join with DefaultIfEmpty, so a record keeps
            // its row even when no inspector matches and f is then null.
            var retorno               = (from d in relatorio
                                         join m in macroSetores  on d.CodigoMacroSetor  equals m.CodigoGrupo
                                         join s in setores       on d.CodigoSetor       equals s.CodigoGrupo
                                         join r in regioes       on d.CodigoRegiao      equals r.CodigoGrupo 
                                         join b in bairros       on d.CodigoBairro      equals b.CodigoGrupo
                                         join ts in tiposServicos on d.CodigoTipoServico equals ts.CodigoGrupo
                                         join sts in subTiposServicos on d.CodigoSubTipoServico equals sts.CodigoGrupo
                                         join f in fiscais on d.CodigoFiscal equals f.CodigoGrupo into fLeftJoin from f in fLeftJoin.DefaultIfEmpty()
                                         select new RelatorioDemandaExcel()
                                         {
                                             // Codes come from the record and names come from the
                                             // lookups. TipoDemanda joins two names, so type
                                             // "Poda" and subtype "Galho" give "Poda, Galho".
                                             // Fiscal is empty when no inspector matched. Any
                                             // Origem other than "S" is shown as "Responsável".
                                             CodigoDemanda           = d.CodigoDemanda,
                                             CodigoMacroSetor        = d.CodigoMacroSetor,
                                             MacroSetor              = m.Descricao,
                                             CodigoSetor             = d.CodigoSetor,
                                             Setor                   = s.Descricao,
                                             CodigoRegiao            = d.CodigoRegiao,
                                             Regiao                  = r.Descricao,
                                             CodigoBairro            = d.CodigoBairro,
                                             Bairro                  = b.Descricao,
                                             CodigoFiscal            = d.CodigoFiscal,
                                             Fiscal                  = f != null ? f.Descricao : "",
                                             CodigoTipoServico       = d.CodigoTipoServico,
                                             CodigoSubTipoServico    = d.CodigoSubTipoServico,
                                             TipoDemanda             = ts.Descricao + ", " + sts.Descricao,
                                             ResponsavelAbertura     = d.ResponsavelAbertura,
                                             NomeSolicitante         = d.NomeSolicitante,
                                             EmailSolicitante        = d.EmailSolicitante,
                                             TelefoneSolicitante     = d.TelefoneSolicitante,
                                             DataAbertura            = d.DataAbertura,
                                             DataFechamento          = d.DataFechamento,
                                             Prioridade              = d.Prioridade,
                                             Status                  = d.Status,
                                             Origem                  = d.Origem.Equals("S") ? "Sala de Monitoramento" : "Responsável", 
                                             Endereco                = d.Endereco
                                         }).ToList();
            // ToList has already run the joins, so the caller gets a fixed list. Enumerating it
            // again does not repeat the lookups.
            return retorno;
        }

        #endregion
    }
}
