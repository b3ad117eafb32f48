/*
 * Read endpoints over the SetoresShape data service. Most actions return the service's result
 * unchanged. The grid action merges the latest periodic records, the vehicles, the linked
 * operations and the control groups into one list of VeiculoItemGrid. It relies on the AutoMapper
 * map that the static constructor creates.
 */
using AutoMapper;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.Contratos.Aplicacao;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.OData;
using System.Web.Http.OData.Query;
using InfraEstrutura;
using Dominio.SetoresShape.ObjetoValor;
using InfraEstrutura.Geral;

namespace Area.SetoresShape.Controllers.Api
{
	public class ConsultaController : ApiController
	{
		readonly ISetoresShapeConsultaServicoDados _servico;

		/// <summary>
		/// C# runs this once, before the first controller instance is created, so the map exists
		/// before any request reaches the grid action.
		/// </summary>
		static ConsultaController()
		{
			Mapper.CreateMap<VeiculoPeriodico, VeiculoItemGrid>();
		}

		public ConsultaController(ISetoresShapeConsultaServicoDados servico)
		{
			_servico = servico;
		}

		[HttpGet]
		[ActionName("CarregarSetoresAreasECoordenadas")]
		public IEnumerable<Setor> CarregarSetoresAreasECoordenadas()
		{
			return _servico.CarregarSetoresAreasECoordenadas();
		}

		[HttpGet]
		[ActionName("CarregarVeiculosGridSinVeiculosComPeriodico")]
		public IEnumerable<VeiculoItemGrid> CarregarVeiculosGridSinVeiculosComPeriodico()
		{
			try
			{
				// Only operacoesVinculadas and gruposControle are tested for null. A null
				// periodicos or veiculos throws, and that exception ends in the catch.
				var periodicos = _servico.CarregarUltimosPeriodicos();
				var veiculos = _servico.CarregarVeiculosParaGrid();

				var operacoesVinculadas = _servico.CarregarOperacoesVinculadasVeiculos();
				var gruposControle = _servico.CarregarGruposControleVeiculos();

				// ForAll runs the body on several threads. Each vehicle is written only by the
				// thread handling it, and the loaded lists are only read. The changes persist
				// through the references in veiculos, so they show in the return only if the
				// service gave a materialized collection.
				veiculos.AsParallel().ForAll(v =>
				{
					// Device code is tried first: a vehicle with device 10 takes the record with
					// CodigoVeiculoDispositivo 10, and Mapper.Map copies its fields onto the
					// existing item.
					var periodico = periodicos.FirstOrDefault(vp => vp.CodigoVeiculoDispositivo == v.CodigoVeiculoDispositivo);
					if (periodico != null)
						v = Mapper.Map(periodico, v);
					else
					{
						// Fallback by vehicle code, taking the newest DataHora among that
						// vehicle's records.
						v.DataHora = periodicos.Where(x => x.CodigoVeiculo == v.CodigoVeiculo).Max(x => x.DataHora);
						if (v.DataHora != null)
						{
							// The record is found again by vehicle and timestamp. If two records
							// share that time, the first one's position is used.
							var p = periodicos.FirstOrDefault(y => y.CodigoVeiculo == v.CodigoVeiculo && y.DataHora == v.DataHora);
							v.Latitude = p?.Latitude;
							v.Longitude = p?.Longitude;
						}
					}
					// These Where results are deferred, so the filter runs whenever the sequence
					// is enumerated, for example during serialization.
					if (operacoesVinculadas != null)
						v.OperacoesVinculadasVeiculo = operacoesVinculadas.Where(r => r.CodigoVeiculo == v.CodigoVeiculo);
					if (gruposControle != null)
						v.GrupoControle = gruposControle.Where(r => r.CodigoVeiculo == v.CodigoVeiculo);
				});

				return veiculos;
			}
			catch (Exception e)
			{
				// A failure inside ForAll arrives wrapped in an AggregateException. Any failure is
				// logged, and the client gets null instead of a partial list.
				Logger.Error(e);
				return null;
			}
		}

		[HttpGet]
		[ActionName("CarregarVeiculoGridComPeriodico")]
		public VeiculoItemGrid CarregarVeiculoGridComPeriodico(int codigoVeiculo)
		{
			return _servico.CarregarVeiculosParaGridDetalhes(codigoVeiculo);
		}

		[HttpGet]
		[ActionName("CarregarConfiguracaoMarkerUsuario")]
		public ConfiguracaoMarker CarregarConfiguracaoMarkerUsuario(int codigoUsuario, int codigoEmpresa)
		{
			return _servico.CarregarConfiguracaoMarkerUsuario(codigoUsuario, codigoEmpresa);
		}

		[HttpGet]
		[ActionName("CarregarConfiguracaoUsuario")]
		public UsuarioConfiguracao CarregarConfiguracaoUsuario(int codigoEmpresa)
		{
			return _servico.CarregarConfiguracaoUsuario(codigoEmpresa);
		}

		[HttpGet]
		[ActionName("CarregarTiposVeiculos")]
		public IQueryable<TipoVeiculo> CarregarTiposVeiculos(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
		{
			var tiposVeiculos = _servico.CarregarTiposVeiculos(queryOptions);
			// Without EnableQuery the options are used only by the service. A null result throws
			// here.
			return tiposVeiculos.AsQueryable();
		}

		[HttpGet]
		[ActionName("CarregarRastreamentoHistoricoPorMetros")]
		public IEnumerable<RastreamentoHistorico> CarregarRastreamentoHistoricoPorMetros(int metros, int codigoVeiculo)
		{
			return _servico.CarregarRastreamentoHistoricoPorMetros(metros, codigoVeiculo);
		}

		[HttpGet]
		[ActionName("CarregarHistoricoVeiculo")]
		[EnableQuery]
		public IQueryable<RastreamentoHistorico> CarregarHistoricoVeiculo(ODataQueryOptions queryOptions)
		{
			// EnableQuery applies the options again to the returned query.
			var historico = _servico.CarregarHistoricoVeiculo(queryOptions);
			return historico.AsQueryable();
		}

		[HttpGet]
		[ActionName("CarregarTiposVeiculosConfiguracaoUsuario")]
		public IEnumerable<TipoVeiculo> CarregarTiposVeiculosConfiguracaoUsuario(int codigoEmpresa)
		{
			return _servico.CarregarTiposVeiculosConfiguracaoUsuario(codigoEmpresa);
		}
	}
}
