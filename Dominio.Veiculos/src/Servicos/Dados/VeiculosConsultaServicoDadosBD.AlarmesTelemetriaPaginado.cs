/*
 * Loads one page of a vehicle's telemetry alarms with their related data. BuscarCodigosVeiculos,
 * defined elsewhere in this partial class, picks the alarm codes for the requested page. When
 * historical-timezone mode is on and finds nothing, it is called again with that mode off. The
 * chosen alarms are then loaded with their parameters and dynamic info and left-joined to their
 * integration records. Their alarm events come from one more query, and the rows are mapped to
 * VeiculoATelemetriaMotorista objects sorted in memory by alarm time.
 */
#region Using

using AutoMapper;
using Contexto.Veiculos;
using Contexto.Veiculos.Contratos;
using Contexto.Veiculos.DB;
using Contexto.Veiculos.Entidades;
using Dominio.Comum.Metodos;
using Dominio.Geral.Servicos.Dados;
using Dominio.Geral.Util;
using Dominio.Operacao.Entidades;
using Dominio.Operacao.Servicos.Dados;
using Dominio.Veiculos.Contratos.Dados;
using Dominio.Veiculos.ModelosAplicacao;
using FirebirdSql.Data.FirebirdClient;
using InfraEstrutura.Geral;
using Dalnolia.Infra.RabbitMQ;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
#endregion

namespace Dominio.Veiculos.Servicos.Dados
{
    public partial class VeiculosConsultaServicoDadosBD : IVeiculosConsultaServicoDados, IDisposable
    {
        #region Carregar
        /// <summary>
        /// The filters, first, skip and nivelAcesso are handed unchanged to the code search, which
        /// decides the page. The result is an ordered sequence built from the alarms that search
        /// returns.
        /// </summary>
        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPaginado(int codigoVeiculo, List<int> codigosOperacoes,
            List<int> alarmesSelecionados, List<string> status, DateTime? dataHora, int? timezoneSelecionado,
            bool? maiorQue, int first, int skip, int nivelAcesso)
        {
            List<int> codigosAlarmes;

            // Newest-first is the default; null and false for maiorQue both keep it.
            bool ordenacaoDesc = true;
            bool usarTimezoneHistorico;

            // A missing or unparseable UsarGMTHistorico setting makes TryParse yield false, so the
            // first search runs without historical-timezone mode.
            bool.TryParse(ConfigurationManager.AppSettings["UsarGMTHistorico"], out usarTimezoneHistorico);

            // The branch runs only when maiorQue is true, so it always switches to ascending
            // order.
            if (maiorQue.HasValue && maiorQue.Value)
                ordenacaoDesc = !maiorQue.Value;

            // Codes of zero or below are dropped, and a null or empty list becomes an empty list,
            // so the search never receives null.
            List<int> codigoOperacoesList = (codigosOperacoes != null && codigosOperacoes.Count() > 0) ? codigosOperacoes.Where(r => r > 0).Select(op => op).ToList() : new List<int>();
            // Same filtering for alarms, turned into strings: [0, 7, 12] becomes ["7", "12"].
            List<string> codigosAlarmesSelecionados = (alarmesSelecionados != null && alarmesSelecionados.Count() > 0) ? (from int r in alarmesSelecionados where r > 0 select r.ToString()).ToList() : new List<string>();

            // The search gets the sort direction along with first and skip, so paging is decided
            // there, and this method only loads details for the codes it returns.
            codigosAlarmes = BuscarCodigosVeiculos(codigosAlarmesSelecionados, codigoVeiculo, codigoOperacoesList, status, dataHora, timezoneSelecionado,
                                                   maiorQue, first, skip, ordenacaoDesc, usarTimezoneHistorico, nivelAcesso);

            // Second attempt: only when historical-timezone mode was used and found no code, the
            // search repeats once with that mode off.
            if (usarTimezoneHistorico && (!codigosAlarmes.Any()))
            {
                codigosAlarmes = BuscarCodigosVeiculos(codigosAlarmesSelecionados, codigoVeiculo, codigoOperacoesList, status, dataHora, timezoneSelecionado,
                                                   maiorQue, first, skip, ordenacaoDesc, false, nivelAcesso);
            }

            List<VeiculoATelemetriaMotorista> retorno = new List<VeiculoATelemetriaMotorista>();
            // Kept as an unexecuted query so it composes into the join below and runs inside the
            // same database query.
            IQueryable<VeiculosAlarmesIntegracao> queryVeiculosAlarmesIntegracao = _servicoBD.CarregarTodos<VeiculosAlarmesIntegracao>().AsQueryable();
            // SelectMany with DefaultIfEmpty is a left join on Codigo. An alarm with no
            // integration row yields one item whose VeiculosAlarmesIntegracaos is null, and an
            // alarm with two rows yields two items with the same Codigo. ToList runs the whole
            // query here.
            var queryVeiculoAlarme = _servicoBD.CarregarTodos<VeiculoAlarme>()
                                                                .AsQueryable()
                                                                .Include(t => t.Parametros)
                                                                .Include(t => t.VeiculosAlarmesInfDin)
                                                                .AsNoTracking()
                                                                .Where(va => codigosAlarmes.Contains(va.Codigo))
                                                                .SelectMany(_veiculoAlarme => queryVeiculosAlarmesIntegracao.Where(e => e.Codigo == _veiculoAlarme.Codigo).DefaultIfEmpty(),
                                                                            (_queryVeiculoAlarme, _queryVeiculosAlarmesIntegracao) => new
                                                                            {
                                                                                CodigoAlarmeEvento = _queryVeiculoAlarme.CodigoAlarmeEvento,
                                                                                Codigo = _queryVeiculoAlarme.Codigo,
                                                                                CodigoOperacao = _queryVeiculoAlarme.CodigoOperacao,
                                                                                CodigoVeiculo = _queryVeiculoAlarme.CodigoVeiculo,
                                                                                DataHoraAlarme = _queryVeiculoAlarme.DataHoraAlarme,
                                                                                DataHoraFim = _queryVeiculoAlarme.DataHoraFim,
                                                                                DatahoraGMT = _queryVeiculoAlarme.DatahoraGMT,
                                                                                Status = _queryVeiculoAlarme.Status,
                                                                                Parametros = _queryVeiculoAlarme.Parametros,
                                                                                VeiculosAlarmesInfDin = _queryVeiculoAlarme.VeiculosAlarmesInfDin,
                                                                                IdentificadorDispositivoEvento = _queryVeiculoAlarme.IdentificadorDispositivoEvento,
                                                                                Motorista = _queryVeiculoAlarme.Motorista,
                                                                                CodigoEmpresa = _queryVeiculoAlarme.CodigoEmpresa,
                                                                                VeiculosAlarmesIntegracaos = _queryVeiculosAlarmesIntegracao
                                                                            })
                                                                .ToList();

            // Each event code is fetched only once: five alarms of two event types give two codes.
            List<int> codigosEventos = queryVeiculoAlarme.Select(v => v.CodigoAlarmeEvento).Distinct().ToList();

            // One query loads all needed events with their DispositivosEventos, so the loop below
            // does no database access.
            var queryAlarmeEvento = _servicoBD.CarregarTodos<AlarmeEvento>().AsQueryable().Include(aee => aee.DispositivosEventos).Where(ae => codigosEventos.Contains(ae.Codigo)).ToList();

            queryVeiculoAlarme.ForEach(to =>
            {
                // AlarmeEvento is looked up in the in-memory event list and stays null when no
                // event with that code was loaded.
                retorno.Add(new VeiculoATelemetriaMotorista()
                {
                    Codigo = to.Codigo,
                    Motorista = to.Motorista,
                    CodigoEmpresa = to.CodigoEmpresa,
                    CodigoAlarmeEvento = to.CodigoAlarmeEvento,
                    AlarmeEvento = queryAlarmeEvento.FirstOrDefault(ae => ae.Codigo == to.CodigoAlarmeEvento),
                    CodigoOperacao = to.CodigoOperacao,
                    DataHoraAlarme = Convert.ToDateTime(to.DataHoraAlarme),
                    DataHoraFim = to.DataHoraFim,
                    DatahoraGMT = to.DatahoraGMT,
                    Status = to.Status,
                    VeiculosAlarmesInfDin = to.VeiculosAlarmesInfDin,
                    Parametros = to.Parametros,
                    IdentificadorDispositivoEvento = to.IdentificadorDispositivoEvento,
                    VeiculosAlarmesIntegracaos = to.VeiculosAlarmesIntegracaos
                });
            });

            // Filtering with Contains does not keep the order the search used, so the same
            // direction is applied again in memory to the loaded rows.
            return ordenacaoDesc ? retorno.OrderByDescending(t => t.DataHoraAlarme) : retorno.OrderBy(t => t.DataHoraAlarme);
        }
        #endregion
    }
}
