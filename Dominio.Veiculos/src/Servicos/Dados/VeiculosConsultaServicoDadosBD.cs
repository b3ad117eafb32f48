/*
 * Answers read-only vehicle queries for the vehicles context. Most methods hand a specification
 * built by VeiculosEspecificacao, or the caller's OData options, to the injected entity query
 * service, and this class disposes that service when it is disposed. CarregarAlarmesTelemetria
 * instead builds its own LINQ query with eager loads and filters. The constructor also registers a
 * LinhaTabela-to-Fcv map on AutoMapper's static Mapper, so creating an instance changes
 * process-wide mapping state.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using Contexto.Veiculos.DB;
using Contexto.Veiculos.Entidades;
using Dominio.Comum.Contratos.Dados;
using Dominio.Geral.Especificacoes;
using Dominio.Veiculos.Contratos.Dados;
using Dominio.Veiculos.Especificacao;
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Web.Http.OData.Query;
using AutoMapper;
using InfraEstrutura.Geral.Repositorio;
using Dominio.Comum.Especificacao;
namespace Dominio.Veiculos.Servicos.Dados
{
    public partial class VeiculosConsultaServicoDadosBD : IVeiculosConsultaServicoDados, IDisposable
    {
        private readonly IConsultaEntidadesDominioServico<ContextoVeiculos> _servicoBD;
        private readonly IRepositoryDapper _repositoryDapper;
        private readonly IComumConsultaServicoDados _servicoComum;

        public VeiculosConsultaServicoDadosBD(IConsultaEntidadesDominioServico<ContextoVeiculos> servicoBD, IRepositoryDapper repositoryDapper, IComumConsultaServicoDados servicoComum)
        {
            _servicoComum = servicoComum;
            _repositoryDapper = repositoryDapper;
            _servicoBD = servicoBD;

            // This runs on every construction, so the same map is registered again each time an
            // instance is built.
            Mapper.CreateMap<Contexto.Veiculos.Entidades.LinhaTabela, Fcv>();
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after an explicit Dispose stops the finalizer from calling
            // Dispose(false) later.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the managed query service is released, and only on the explicit path; the
            // finalizer passes false and releases nothing.
            if (disposing && _servicoBD != null) _servicoBD.Dispose();
        }

        ~VeiculosConsultaServicoDadosBD()
        {
            Dispose(false);
        }


        public IEnumerable<AlarmeEvento> CarregarAlarmesTelemetria()
        {
            // The Where is applied lazily, when the caller enumerates the result. It keeps events
            // whose device-event and alarm-object rows both have Apagado equal to "F" and whose
            // Alarme is set and greater than zero. The Include calls load the related objects down
            // to Operacao with the events.
            return
            _servicoBD.CarregarTodos<AlarmeEvento>()
               .AsQueryable()
               .Include(ae => ae.DispositivosEventos)
               .Include(ae => ae.ObjetoAlarme)
               .Include(ae => ae.ObjetoAlarme.OperacaoTecnologia)
                .Include(ae => ae.ObjetoAlarme.OperacaoTecnologia.Operacao)
               .Where(ae => ae.DispositivosEventos.Apagado.Equals("F")
                            && ae.ObjetoAlarme.Apagado.Equals("F") && ae.Alarme != null && ae.Alarme > 0);
        }

        public IEnumerable<VeiculoAlarmeRastreamentoGeral> CarregarAlarmesVeiculosRastreamentoGeral(FiltroUsuarioVeiculo filtro)
        {
            var listaRetorno = new List<VeiculoAlarmeRastreamentoGeral>();

            // Veiculos must be a comma-separated list of integers such as "12,40,7". Empty entries
            // are dropped, so an empty string skips the query. A null Veiculos or a
            // non-numeric entry throws before any query runs.
            var veiculos = filtro.Veiculos.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (veiculos != null && veiculos.Any())
            {
                var lstCodigoVeiculos = veiculos.Select(v => Int32.Parse(v)).ToList();
                // DataHora.Value throws when DataHora is null, so a filter that lists vehicles but
                // has no date fails here.
                var especificacao = VeiculosEspecificacao.CarregarAlarmesVeiculosRastreamentoGeral(lstCodigoVeiculos, filtro.DataHora.Value, filtro.QtdDiasAnteriores, filtro.StatusAlarme, filtro.TiposAlarmesTelemetria);

                // ToList runs the query before the method returns; when no vehicle codes are
                // given, the empty list created above is returned instead.
                listaRetorno = _servicoBD.CarregarPorEspecificacoes(especificacao).ToList();
            }
            return listaRetorno;
        }

        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetria(ODataQueryOptions queryOptions)
        {
           // The caller's OData options are passed through unchanged, with Parametros and
           // InformacoesDinamicas eager-loaded.
           return _servicoBD.CarregarPorODataQuery<VeiculoATelemetriaMotorista>(queryOptions, v => v.Parametros, v => v.InformacoesDinamicas);
        }

        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorParametro(int codigoVeiculo, DateTime dtAte, int diasAnteriores, List<string> list)
        {
            var especificacao = VeiculosEspecificacao.CarregarVeiculosAlarmesTelemetriaPorVeiculoEData(codigoVeiculo,dtAte,diasAnteriores,list);
            return _servicoBD.CarregarPorEspecificacoes(especificacao, v => v.InformacoesDinamicas, v => v.Parametros).ToList();
        }

        public VeiculoATelemetriaMotorista CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme)
        {
            // FirstOrDefault returns null when no row matches codigoAlarme; if several match, only
            // the first one the query yields is returned.
            return _servicoBD.CarregarPorEspecificacoes(VeiculosEspecificacao.CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(codigoAlarme), x => x.Parametros, y => y.InformacoesDinamicas).FirstOrDefault();
        }
    }
}
