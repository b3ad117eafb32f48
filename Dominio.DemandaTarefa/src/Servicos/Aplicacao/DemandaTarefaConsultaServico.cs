/*
 * Serves read-only queries about demands, tasks, photos, vehicles, territorial groupings and
 * access levels, mostly by forwarding them to remote "DemandaTarefa/Consulta/..." routes through a
 * shared generic client. Each query packs its arguments as strings into a dictionary, calls the
 * client, and returns the result directly or after an AutoMapper list conversion. The lookups
 * whose names end in "EmCache", the demand and task details and the access-control linkages are
 * all handed to a companion cache service built in the constructor. The photo queries combine both
 * paths: they fetch raw photos remotely, then fill in descriptions from the cached lookup lists.
 * The instance owns the client and the companion and releases both when disposed.
 */
using Aplicacao.Geral;
using AutoMapper;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.ObjetoValor;
using Contexto.DemandaTarefa.ObjetoValor.ControleAcesso;
using Contexto.DemandaTarefa.Repositorios;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.DemandaTarefa.Contratos.Aplicacao;
using Dominio.DemandaTarefa.Enumeradores;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using Dominio.DemandaTarefa.VO;
using Dominio.Geral.Contratos.Aplicacao;
using Dominio.Geral.Entidades;
using Dominio.Geral.ObjetoValor;
using InfraEstrutura.Acesso;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.ModuloTransacao.IoC;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.DemandaTarefa.Servicos.Aplicacao
{
	[ActiveClassUnityAplicacao]
	public class DemandaTarefaConsultaServico : IDemandaTarefaConsultaServico, IProviderServico, IDisposable
	{
		/// <summary>
		/// Every query that is not delegated goes through this client. It is also disposed together
		/// with this service.
		/// </summary>
		private readonly IClienteGenerico _client;
		/// <summary>
		/// Companion implementing the same interface. It receives the cache, the same client and
		/// this instance, and it serves the cached lookups, detail screens and access-control
		/// linkages.
		/// </summary>
		private readonly IDemandaTarefaConsultaServico _servicoCache;

		/// <summary>
		/// Builds the companion before registering the mappings. The mappings go on AutoMapper's
		/// static Mapper, so they apply process-wide and are registered again each time an instance
		/// is created.
		/// </summary>
		public DemandaTarefaConsultaServico(IClienteGenerico client, ICache cache)
		{
			_client = client;

			_servicoCache = new DemandaTarefaConsultaServicoCache(cache, client, this);

			// The source and destination pairs registered here include the ones this class
			// converts later: demand and task photos, tasks into TarefaOV, and tracking history
			// into Historico.
			Mapper.CreateMap<DemandaApontamentoFoto, GaleriaFotoDemanda>();
			Mapper.CreateMap<TarefaApontamentoFoto, GaleriaFotoTarefa>();
			Mapper.CreateMap<Demanda, DemandaEdicao>();
            Mapper.CreateMap<Contexto.DemandaTarefa.Entidades.Tarefa, Dominio.DemandaTarefa.ObjetoValor.TarefaOV>();
			Mapper.CreateMap<RastreamentoHistorico, Historico>();
			Mapper.CreateMap<Forma, FormaColeta>();
			// Forma is excluded, so each mapped coordinate keeps its default Forma value instead
			// of having AutoMapper try to map that member.
			Mapper.CreateMap<FormaCoordenada, FormaColetaCoordenada>().ForMember(c => c.Forma, opt => opt.Ignore());
		}

		/// <summary>
		/// Disposes the owned client and companion. It then suppresses finalization, so the
		/// finalizer does not run again for an object already cleaned up.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only an explicit Dispose passes true. The finalizer path passes false and touches no
		/// managed fields, because those objects may already have been finalized.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_client != null) _client.Dispose();
				if (_servicoCache != null) _servicoCache.Dispose();
			}
		}
		/// <summary>
		/// Finalizer fallback for instances that were never disposed. It releases nothing managed.
		/// </summary>
		~DemandaTarefaConsultaServico()
		{
			Dispose(false);
		}

		#region Métodos Públicos

		/// <summary>
		/// Sends only the company code and returns the client's list unchanged.
		/// </summary>
		public IEnumerable<GridDemanda> CarregarGridDemandas(int codigoEmpresa)
		{
			var listaParam = new Dictionary<string, string>
			{
				{"codigoEmpresa", codigoEmpresa.ToString() }
			};
			return _client.GetListaObjeto<GridDemanda>("DemandaTarefa/Consulta/CarregarDemandas", listaParam);
		}


		/// <summary>
		/// Details are served by the companion rather than fetched here.
		/// </summary>
		public DetalheDemanda CarregarDetalheDemanda(int codigoDemanda)
		{
			return _servicoCache.CarregarDetalheDemanda(codigoDemanda);
		}

		/// <summary>
		/// Fetches the raw demand photos, maps them to gallery items, then fills Tipo and SubTipo
		/// from the cached service-type and sub-type lists for the same company.
		/// </summary>
		public IEnumerable<GaleriaFotoDemanda> CarregarFotosDemanda(int codigoEmpresa, int codigoDemanda)
		{
			IEnumerable<GaleriaFotoDemanda> lista;

			var listaParam = new Dictionary<string, string>
			{
				{"codigoDemanda", codigoDemanda.ToString() },
				{"codigoEmpresa", codigoEmpresa.ToString() }
			};

			var listaFotos = _client.GetListaObjeto<Contexto.DemandaTarefa.Entidades.DemandaApontamentoFoto>("DemandaTarefa/Consulta/CarregarFotosDemanda", listaParam);

			lista = listaFotos.MapearListaPara<GaleriaFotoDemanda>();

			// Both lookup lists are loaded once, before the loop. The loop then does in-memory
			// searches instead of a call per photo.
			var tipos = CarregarTiposServicosEmCache(codigoEmpresa);
			var subTipos = CarregarSubTiposServicosEmCache(codigoEmpresa);
			foreach (GaleriaFotoDemanda item in lista)
			{
				// FirstOrDefault takes the first entry whose CodigoGrupo matches, so a duplicate
				// code resolves to the earlier entry. If nothing matches, the description becomes
				// an empty string rather than null. For example, a photo with CodigoTipoServico 5
				// and no type 5 in the cache gets Tipo "".
				var tipo = tipos.FirstOrDefault(x => x.CodigoGrupo == item.CodigoTipoServico);
				item.Tipo = tipo != null ? tipo.Descricao : String.Empty;

				var subTipo = subTipos.FirstOrDefault(x => x.CodigoGrupo == item.CodigoSubTipoServico);
				item.SubTipo = subTipo != null ? subTipo.Descricao : String.Empty;

			}

			return lista;
		}

		/// <summary>
		/// Fetches the task photos, maps them, then enriches each item from its
		/// ApontamentoTarefa.Tarefa: the sector description comes from the cached sector list, and
		/// start and end are split into separate date and time strings.
		/// </summary>
		public IEnumerable<GaleriaFotoTarefa> CarregarFotosTarefa(int codigoEmpresa, int codigoTarefa)
		{
			IEnumerable<GaleriaFotoTarefa> lista;

			var listaParam = new Dictionary<string, string>
			{
				{"codigoTarefa", codigoTarefa.ToString() },
				{"codigoEmpresa", codigoEmpresa.ToString() }
			};

			var listaFotos = _client.GetListaObjeto<TarefaApontamentoFoto>("DemandaTarefa/Consulta/CarregarFotosTarefa", listaParam);

			lista = listaFotos.MapearListaPara<GaleriaFotoTarefa>();

			var setor = CarregarSetoresEmCache(codigoEmpresa);
			foreach (var item in lista)
			{
				// Null entries in the mapped list are skipped and stay in the returned sequence
				// unchanged.
				if (item != null)
				{
					// The sector is matched by the task's CodigoSetor against CodigoGrupo. A
					// missing sector gives an empty string.
					var regiao = setor.FirstOrDefault(x => x.CodigoGrupo == item.ApontamentoTarefa.Tarefa.CodigoSetor);
					item.Setor = regiao != null ? regiao.Descricao : string.Empty;
					// Without a value, each field is an empty string. "dd/MM/yyyy" and "HH:mm"
					// give a 24-hour clock. Because no culture is passed, "/" and ":" are replaced
					// by the current culture's date and time separators. A missing DataHoraFim
					// leaves both end fields empty while the start fields can still be filled.
					item.DataInicioTarefa = item.ApontamentoTarefa.Tarefa.DataHoraInicio.HasValue ? item.ApontamentoTarefa.Tarefa.DataHoraInicio.Value.ToString("dd/MM/yyyy") : string.Empty;
					item.HoraInicioTarefa = item.ApontamentoTarefa.Tarefa.DataHoraInicio.HasValue ? item.ApontamentoTarefa.Tarefa.DataHoraInicio.Value.ToString("HH:mm") : string.Empty;
					item.DataFimTarefa = item.ApontamentoTarefa.Tarefa.DataHoraFim.HasValue ? item.ApontamentoTarefa.Tarefa.DataHoraFim.Value.ToString("dd/MM/yyyy") : string.Empty;
					item.HoraFimTarefa = item.ApontamentoTarefa.Tarefa.DataHoraFim.HasValue ? item.ApontamentoTarefa.Tarefa.DataHoraFim.Value.ToString("HH:mm") : string.Empty;
				}
			}
			return lista;
		}

		#endregion

		#region Cache Geral

		/// <summary>
		/// All methods in this region and the next pass straight through to the companion with the
		/// same company code. Any caching policy lives there.
		/// </summary>
		public IEnumerable<MacroSetor> CarregarMacroSetoresEmCache(int codigoEmpresa)
		{
			return _servicoCache.CarregarMacroSetoresEmCache(codigoEmpresa);
		}

		public IEnumerable<Regiao> CarregarRegioesEmCache(int codigoEmpresa)
		{
			return _servicoCache.CarregarRegioesEmCache(codigoEmpresa);
		}

		public IEnumerable<Setor> CarregarSetoresEmCache(int codigoEmpresa)
		{
			return _servicoCache.CarregarSetoresEmCache(codigoEmpresa);
		}

		public IEnumerable<Bairro> CarregarBairrosEmCache(int codigoEmpresa)
		{
			return _servicoCache.CarregarBairrosEmCache(codigoEmpresa);
		}

		public IEnumerable<Fiscal> CarregarFiscaisEmCache(int codigoEmpresa)
		{
			return _servicoCache.CarregarFiscaisEmCache(codigoEmpresa);
		}

		public IEnumerable<Equipe> CarregarEquipesEmCache(int codigoEmpresa)
		{
			return _servicoCache.CarregarEquipesEmCache(codigoEmpresa);
		}

		public IEnumerable<TipoServico> CarregarTiposServicosEmCache(int codigoEmpresa)
		{
			return _servicoCache.CarregarTiposServicosEmCache(codigoEmpresa);
		}

		public IEnumerable<Medidas> CarregarUnidadesMedidaEmCache(int codigoEmpresa)
		{
			return _servicoCache.CarregarUnidadesMedidaEmCache(codigoEmpresa);
		}

		#endregion

		#region Cache Internas

		public IEnumerable<SubTipoServico> CarregarSubTiposServicosEmCache(int codigoEmpresa)
		{
			return _servicoCache.CarregarSubTiposServicosEmCache(codigoEmpresa);
		}

		public IEnumerable<TipoFiscal> CarregarTiposFiscaisEmCache(int codigoEmpresa)
		{
			return _servicoCache.CarregarTiposFiscaisEmCache(codigoEmpresa);
		}

		#endregion

		#region Monitor

		/// <summary>
		/// Returns the client's list of DemandaEdicao as received, with no mapping.
		/// </summary>
		public IEnumerable<DemandaEdicao> CarregarDemandasPorBairro(int codigoBairro, int codigoEmpresa)
		{
			var listaParam = new Dictionary<string, string>
			{
				{"codigoBairro", codigoBairro.ToString()},
				{"codigoEmpresa", codigoEmpresa.ToString()}
			};

			return _client.GetListaObjeto<DemandaEdicao>("DemandaTarefa/Consulta/CarregarDemandasPorBairro", listaParam);
		}

		/// <summary>
		/// Unlike the plural version below, only the district code is sent. The task entities are
		/// mapped to TarefaOV before returning.
		/// </summary>
		public IEnumerable<TarefaOV> CarregarTarefasPorBairro(int codigoBairro)
		{
			var listaParam = new Dictionary<string, string>
			{
				{"codigoBairro", codigoBairro.ToString()}
			};
			var tarefas = _client.GetListaObjeto<Contexto.DemandaTarefa.Entidades.Tarefa>("DemandaTarefa/Consulta/CarregarTarefasPorBairro", listaParam);

			return tarefas.MapearListaPara<TarefaOV>();
		}

        /// <summary>
        /// The district codes are joined with commas and no trailing separator. For example, [3, 7]
        /// becomes "3,7", and an empty list sends "".
        /// </summary>
        public IEnumerable<TarefaOV> CarregarTarefasPorBairros(List<int> codigoBairro, int codigoRegiao)
		{
			var listaParam = new Dictionary<string, string>
			{
				{"codigoBairro", string.Join(",", codigoBairro)},
				{"codigoRegiao", codigoRegiao.ToString()}
			};
			var tarefas = _client.GetListaObjeto<Contexto.DemandaTarefa.Entidades.Tarefa>("DemandaTarefa/Consulta/CarregarTarefasPorBairros", listaParam);
			return tarefas.MapearListaPara<TarefaOV>();
		}

		#endregion

		#region Gerencial

		/// <summary>
		/// Returns the grid rows as delivered by the client.
		/// </summary>
		public IEnumerable<GridTarefa> CarregarGridTarefas(int codigoEmpresa)
		{
			var listaParam = new Dictionary<string, string>
			{
				{"codigoEmpresa", codigoEmpresa.ToString() }
			};
			return _client.GetListaObjeto<GridTarefa>("DemandaTarefa/Consulta/CarregarTarefas", listaParam);
        }

		/// <summary>
		/// Both bounds are converted with ToUniversalTime before formatting. A DateTime whose Kind
		/// is Unspecified is treated as local time. "{0:u}" then writes the sortable universal
		/// pattern: year-month-day, a space, hour:minute:second and a trailing Z.
		/// </summary>
		public IEnumerable<GridTarefa> CarregarGridTarefaPorPeriodo(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
		{
			var listaParam = new Dictionary<string, string>
			{
				{"codigoEmpresa", codigoEmpresa.ToString() },
				{"dataInicial", string.Format("{0:u}", dataInicial.ToUniversalTime()) },
				{"dataFinal", string.Format("{0:u}", dataFinal.ToUniversalTime()) }
			};
			return _client.GetListaObjeto<GridTarefa>("DemandaTarefa/Consulta/CarregarTarefasPorPeriodo", listaParam);
		}

		/// <summary>
		/// Builds the same parameters as the previous method and differs only in the route called.
		/// </summary>
		public IEnumerable<GridTarefa> CarregarGridTarefaPorPeriodoFim(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
		{
			var listaParam = new Dictionary<string, string>
			{
				{"codigoEmpresa", codigoEmpresa.ToString() },
				{"dataInicial", string.Format("{0:u}", dataInicial.ToUniversalTime()) },
				{"dataFinal", string.Format("{0:u}", dataFinal.ToUniversalTime()) }
			};
			return _client.GetListaObjeto<GridTarefa>("DemandaTarefa/Consulta/CarregarTarefasPorPeriodoFim", listaParam);
		}


		/// <summary>
		/// listaDemandas is forwarded exactly as given, so its format is whatever the route
		/// expects. Nothing here splits or checks it.
		/// </summary>
		public IEnumerable<RelatorioDemanda> CarregarRelatorioDemandas(string listaDemandas, int codigoEmpresa)
		{
			var param = new Dictionary<string, string>
			{
				{"codigoEmpresa", codigoEmpresa.ToString() },
				{"listaDemandas", listaDemandas }
			};
			return _client.GetListaObjeto<RelatorioDemanda>("DemandaTarefa/Consulta/RelatorioDemanda", param);
		}

		/// <summary>
		/// Returns a single object through GetObject rather than a list.
		/// </summary>
		public LogotipoEmpresa CarregarLogotipoEmpresa(int codigoEmpresa)
		{
			var param = new Dictionary<string, string>
			{
				{"codigoEmpresa", codigoEmpresa.ToString()}
			};
			return _client.GetObject<LogotipoEmpresa>("DemandaTarefa/Consulta/CarregarLogotipoEmpresa", param);
		}

		/// <summary>
		/// Task details are delegated to the companion, like demand details.
		/// </summary>
		public DetalheTarefa CarregarDetalheTarefa(int codigoApontamento, int codigoEmpresa)
		{
			return _servicoCache.CarregarDetalheTarefa(codigoApontamento, codigoEmpresa);
		}

		/// <summary>
		/// Takes the company code first, the reverse of CarregarRelatorioDemandas. The list string
		/// is again forwarded unchanged.
		/// </summary>
		public IEnumerable<RelatorioDemandaExcel> CarregarRelatorioDemandasExcel(int codigoEmpresa, string listaDemandas)
		{
			var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "listaDemandas", listaDemandas } };
			return _client.GetListaObjeto<RelatorioDemandaExcel>("DemandaTarefa/Consulta/RelatorioDemandaExcel", param);
		}

		/// <summary>
		/// Both overloads call the same route. This one adds codigoSetor and reads a single
		/// TarefaApontamentos. The overload below sends only the task code and reads the body as a
		/// sequence of TarefaApontamento.
		/// </summary>
		public TarefaApontamentos CarregarApontamentosTarefa(int codigoTarefa, int codigoSetor)
		{
			var param = new Dictionary<string, string> { { "codigoTarefa", codigoTarefa.ToString() }, { "codigoSetor", codigoSetor.ToString() } };
			return _client.GetObject<TarefaApontamentos>("DemandaTarefa/Consulta/CarregarApontamentosTarefa", param);
		}

		public IEnumerable<TarefaApontamento> CarregarApontamentosTarefa(int codigoTarefa)
		{
			var param = new Dictionary<string, string> { { "codigoTarefa", codigoTarefa.ToString() } };
			return _client.GetObject<IEnumerable<TarefaApontamento>>("DemandaTarefa/Consulta/CarregarApontamentosTarefa", param);
		}

		/// <summary>
		/// The dictionary is filled through the indexer. A repeated key would overwrite the earlier
		/// value, while a collection initializer would throw on it.
		/// </summary>
		public IEnumerable<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesTarefa(int codigoTarefa, int codigoEmpresa)
		{
			var param = new Dictionary<string, string>();
			param["codigoTarefa"] = codigoTarefa.ToString();
			param["codigoEmpresa"] = codigoEmpresa.ToString();
			return _client.GetListaObjeto<HistoricoAlteracoesDemandaTarefa>("DemandaTarefa/Consulta/CarregarHistoricoAlteracoesTarefa", param);
		}

		public IEnumerable<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesDemanda(int codigoDemanda, int codigoEmpresa)
		{
			var param = new Dictionary<string, string> { { "codigoDemanda", codigoDemanda.ToString() }, { "codigoEmpresa", codigoEmpresa.ToString() } };
			return _client.GetListaObjeto<HistoricoAlteracoesDemandaTarefa>("DemandaTarefa/Consulta/CarregarHistoricoAlteracoesDemanda", param);
		}

		public IEnumerable<RelatorioTarefa> CarregarRelatorioTarefas(string listaTarefas, int codigoEmpresa)
		{
			var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "listaTarefas", listaTarefas } };
			return _client.GetListaObjeto<RelatorioTarefa>("DemandaTarefa/Consulta/RelatorioTarefa", param);
		}
		public IEnumerable<RelatorioTarefaExcel> CarregarRelatorioTarefasExcel(int codigoEmpresa, string listaTarefas)
		{
			var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "listaTarefas", listaTarefas } };
			return _client.GetListaObjeto<RelatorioTarefaExcel>("DemandaTarefa/Consulta/RelatorioTarefaExcel", param);
		}

		#region Controle de Acesso

		/// <summary>
		/// The three access-control linkages pass the caller's access list, the company and the
		/// parent group code to the companion unchanged.
		/// </summary>
		public IEnumerable<Regiao> CarregarVinculacao_MacroSetor_Regiao(IEnumerable<NivelAcessoBairro> lista, int codigoEmpresa, int codigoGrupoPai)
		{
			return _servicoCache.CarregarVinculacao_MacroSetor_Regiao(lista, codigoEmpresa, codigoGrupoPai);
		}

		public IEnumerable<Setor> CarregarVinculacao_Regiao_Setor(IEnumerable<NivelAcessoBairro> lista, int codigoEmpresa, int codigoGrupoPai)
		{
			return _servicoCache.CarregarVinculacao_Regiao_Setor(lista, codigoEmpresa, codigoGrupoPai);
		}

		public IEnumerable<Bairro> CarregarVinculacao_Setor_Bairro(IEnumerable<NivelAcessoBairro> lista, int codigoEmpresa, int codigoGrupoPai)
		{
			return _servicoCache.CarregarVinculacao_Setor_Bairro(lista, codigoEmpresa, codigoGrupoPai);
		}

		#endregion

		#endregion

		#region Vinculação

		/// <summary>
		/// Every linkage query in this region sends the company code and the parent group code
		/// under the keys "codigoEmpresa" and "codigoGrupoPai". Only the route and the result type
		/// vary.
		/// </summary>
		public IEnumerable<SubTipoServico> CarregarVinculacao_TipoServico_SubTipoServico(int codigoEmpresa, int codigoGrupoPai)
		{
			var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoGrupoPai", codigoGrupoPai.ToString() } };
			return _client.GetListaObjeto<SubTipoServico>("DemandaTarefa/Consulta/CarregarVinculacao_TipoServico_SubTipoServico", param);
		}

		public IEnumerable<Bairro> CarregarVinculacao_Fiscal_Bairro(int codigoEmpresa, int codigoGrupoPai)
		{
			var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoGrupoPai", codigoGrupoPai.ToString() } };
			return _client.GetListaObjeto<Bairro>("DemandaTarefa/Consulta/CarregarVinculacao_Fiscal_Bairro", param);
		}

		public IEnumerable<Equipe> CarregarVinculacao_Bairro_Equipe(int codigoEmpresa, int codigoGrupoPai)
		{
			var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoGrupoPai", codigoGrupoPai.ToString() } };
			return _client.GetListaObjeto<Equipe>("DemandaTarefa/Consulta/CarregarVinculacao_Bairro_Equipe", param);
		}


		public IEnumerable<Fiscal> CarregarVinculacao_Equipe_Fiscal(int codigoEmpresa, int codigoGrupoPai)
		{
			var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoGrupoPai", codigoGrupoPai.ToString() } };
			return _client.GetListaObjeto<Fiscal>("DemandaTarefa/Consulta/CarregarVinculacao_Equipe_Fiscal", param);
		}

		/// <summary>
		/// Differs from CarregarVinculacao_Equipe_Fiscal above only in the route name.
		/// </summary>
		public IEnumerable<Fiscal> CarregarVinculacao_Equipe_Fiscais(int codigoEmpresa, int codigoGrupoPai)
		{
			var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoGrupoPai", codigoGrupoPai.ToString() } };
			return _client.GetListaObjeto<Fiscal>("DemandaTarefa/Consulta/CarregarVinculacao_Equipe_Fiscais", param);
		}

		public IEnumerable<Fiscal> CarregarVinculacao_Fiscal_Regiao(int codigoEmpresa, int codigoGrupoPai)
		{
			var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoGrupoPai", codigoGrupoPai.ToString() } };
			return _client.GetListaObjeto<Fiscal>("DemandaTarefa/Consulta/CarregarVinculacao_Fiscal_Regiao", param);
		}

		public IEnumerable<Fiscal> CarregarVinculacao_Bairro_Fiscal(int codigoEmpresa, int codigoGrupoPai)
		{
			var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoGrupoPai", codigoGrupoPai.ToString() } };
			return _client.GetListaObjeto<Fiscal>("DemandaTarefa/Consulta/CarregarVinculacao_Bairro_Fiscal", param);
		}

		#endregion

		#region Cache Geral

		/// <summary>
		/// Refreshing is left entirely to the companion. This class keeps no cached state of its
		/// own.
		/// </summary>
		public void AtualizarCacheDemandaTarefa()
		{
			_servicoCache.AtualizarCacheDemandaTarefa();
		}

		#endregion

		#region APIGoogle

		/// <summary>
		/// Returns the vehicles of the company as delivered by the client.
		/// </summary>
		public IEnumerable<Veiculo> CarregarVeiculosEmpresa(int codigoEmpresa)
		{
			var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };
			return _client.GetListaObjeto<Veiculo>("DemandaTarefa/Consulta/CarregarVeiculosEmpresa", param);
		}

		/// <summary>
		/// Reads a single shape for one group code.
		/// </summary>
		public FormaColeta CarregarFormaPorEntidade(int codigoGrupo)
		{
			var param = new Dictionary<string, string> { { "codigoGrupo", codigoGrupo.ToString() } };
			return _client.GetObject<FormaColeta>("DemandaTarefa/Consulta/CarregarFormaPorEntidade", param);
		}

		public VeiculoPosicao CarregarUltimaPosicaoVeiculo(int codigoVeiculo)
		{
			var param = new Dictionary<string, string> { { "codigoVeiculo", codigoVeiculo.ToString() } };
			return _client.GetObject<VeiculoPosicao>("DemandaTarefa/Consulta/CarregarUltimaPosicaoVeiculo", param);
		}

		public VeiculoIcone CarregarIconeVeiculo(int codigoTipo)
		{
			var param = new Dictionary<string, string> { { "codigoTipo", codigoTipo.ToString() } };
			return _client.GetObject<VeiculoIcone>("DemandaTarefa/Consulta/CarregarIconeVeiculo", param);
		}

		/// <summary>
		/// Builds a semicolon-separated list with a trailing semicolon by repeated concatenation.
		/// For example, [12, 40] becomes "12;40;", and an empty list sends "". This differs from
		/// the comma format used by the string.Join methods.
		/// </summary>
		public IEnumerable<VeiculoPosicao> CarregarUltimaPosicaoListaVeiculos(List<int> listaVeiculos)
		{
			string veiculos = string.Empty;
			listaVeiculos.ForEach(veiculo =>
			{
				veiculos = veiculos + veiculo + ";";
			});
			var param = new Dictionary<string, string> { { "veiculos", veiculos } };
			return _client.GetListaObjeto<VeiculoPosicao>("DemandaTarefa/Consulta/CarregarUltimaPosicaoListaVeiculos", param);
		}

		/// <summary>
		/// Unlike the other queries, the code list goes as the request body of a POST instead of as
		/// string parameters.
		/// </summary>
		public IEnumerable<FormaColeta> CarregarListaFormasPorEntidades(List<int> listaCodigos)
		{
			return _client.PostObject<IEnumerable<FormaColeta>, List<int>>("DemandaTarefa/Consulta/CarregarListaFormasPorEntidades", listaCodigos);
		}


		#endregion
        
		#region Controle de Acesso

		/// <summary>
		/// Returns the access entries for the user in that company.
		/// CarregarInformacoesAoLogarUsuario uses this result.
		/// </summary>
		public IEnumerable<NivelAcessoBairro> CarregarNivelAcesso(int codigoEmpresa, int codigoUsuario)
		{
			var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoUsuario", codigoUsuario.ToString() } };
			return _client.GetListaObjeto<NivelAcessoBairro>("DemandaTarefa/Consulta/CarregarNivelAcesso", param);
		}

		#endregion

		/// <summary>
		/// The reference time is sent in the same UTC "u" format as the period queries. The
		/// tracking entries are mapped to Historico, then sorted ascending by Codigo. Equal codes
		/// keep their received order, and ToList materializes the sorted result.
		/// </summary>
		public List<Historico> CarregarHistoricoVeiculo(int codigoVeiculo, DateTime horaHistorico)
		{
			var param = new Dictionary<string, string> { { "codigoVeiculo", codigoVeiculo.ToString() }, { "horaHistorico", string.Format("{0:u}", horaHistorico.ToUniversalTime()) } };
			var lista = _client.GetListaObjeto<RastreamentoHistorico>("DemandaTarefa/Consulta/CarregarHistoricoVeiculo", param);
			return lista.MapearListaPara<Dominio.DemandaTarefa.ObjetoValor.Historico>().OrderBy(h => h.Codigo).ToList();
		}

		#region Tarefa

		/// <summary>
		/// tipoForma.ToString() sends the enum member's name, not its number. Renaming a member
		/// therefore changes the value the route receives.
		/// </summary>
		public IEnumerable<DemandaEdicao> CarregarDemandasPorEntidade(int codigoGrupo, Dominio.DemandaTarefa.Enumeradores.TipoForma tipoForma, int codigoEmpresa)
		{
			var param = new Dictionary<string, string> { { "codigoGrupo", codigoGrupo.ToString() }, { "tipoForma", tipoForma.ToString() }, { "codigoEmpresa", codigoEmpresa.ToString() } };
			return _client.GetListaObjeto<DemandaEdicao>("DemandaTarefa/Consulta/CarregarDemandasPorEntidade", param);
		}

		public IEnumerable<TarefaOV> CarregarTarefasPorEntidade(int codigoGrupo, Dominio.DemandaTarefa.Enumeradores.TipoForma tipoForma, int codigoEmpresa)
		{
            var param = new Dictionary<string, string> { { "codigoGrupo", codigoGrupo.ToString() }, { "tipoForma", tipoForma.ToString() }, { "codigoEmpresa", codigoEmpresa.ToString() } };
            return _client.GetListaObjeto<TarefaOV>("DemandaTarefa/Consulta/CarregarTarefasPorEntidade", param);
		}

		/// <summary>
		/// Uses the same semicolon format with a trailing semicolon as the vehicle list, under the
		/// key "codigos". For example, [8, 9] becomes "8;9;".
		/// </summary>
		public IEnumerable<GridDemanda> CarregarDemandasPorCodigo(List<int> codigosDemandas, int codigoEmpresa)
		{
			string listaDemandas = string.Empty;
			codigosDemandas.ForEach(demanda =>
			{
				listaDemandas = listaDemandas + demanda + ";";
			});
			var param = new Dictionary<string, string> { { "codigos", listaDemandas }, { "codigoEmpresa", codigoEmpresa.ToString() } };
			return _client.GetListaObjeto<GridDemanda>("DemandaTarefa/Consulta/CarregarDemandasPorCodigo", param);
		}

		/// <summary>
		/// Same semicolon encoding as CarregarDemandasPorCodigo, applied to task codes against the
		/// task route.
		/// </summary>
		public IEnumerable<GridTarefa> CarregarTarefasPorCodigo(List<int> codigoTarefas, int codigoEmpresa)
		{
			string listaDemandas = string.Empty;
			codigoTarefas.ForEach(demanda =>
			{
				listaDemandas = listaDemandas + demanda + ";";
			});
			var param = new Dictionary<string, string> { { "codigos", listaDemandas }, { "codigoEmpresa", codigoEmpresa.ToString() } };
			return _client.GetListaObjeto<GridTarefa>("DemandaTarefa/Consulta/CarregarTarefasPorCodigo", param);
		}

		/// <summary>
		/// tabelasDemandaTarefa is sent by member name, like tipoForma. nomeCampo is forwarded
		/// unchanged, and the route's answer is read as a single string.
		/// </summary>
		public string CarregarDescricaoTabelaVerticalEvento(int codigoEmpresa, TabelasDemandaTarefa tabelasDemandaTarefa, string nomeCampo, int codigoGrupo)
		{
			var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "tipoTabela", tabelasDemandaTarefa.ToString() }, { "nomeCampo", nomeCampo},{"codigoGrupo", codigoGrupo.ToString()} };
			return _client.GetObject<string>("DemandaTarefa/Consulta/CarregarDescricaoTabelaVerticalEvento", param);
		}

		/// <summary>
		/// Fills the user's NivelAcessoBairros in place with a list copy of the access entries. If
		/// the client returns null, the property keeps whatever value it already had.
		/// </summary>
		public void CarregarInformacoesAoLogarUsuario(UsuarioMembership usuario)
		{
			var nivelAcesso = CarregarNivelAcesso(usuario.CodigoEmpresa, usuario.CodigoUsuario);

			if (nivelAcesso != null)
				usuario.NivelAcessoBairros = nivelAcesso.ToList();
		}

		public IEnumerable<ApontamentoQuantitativoDemanda> CarregarApontamentosDemanda(int codigoDemanda, int codigoEmpresa)
		{
			var param = new Dictionary<string, string> { { "codigoDemanda", codigoDemanda.ToString() }, { "codigoEmpresa", codigoEmpresa.ToString() } };
			return _client.GetListaObjeto<ApontamentoQuantitativoDemanda>("DemandaTarefa/Consulta/CarregarApontamentosDemanda", param);
		}

		public GridTarefa CarregarGridTarefaPorCodigo(int codigoTarefa, int codigoEmpresa)
		{
			var param = new Dictionary<string, string> { { "codigoTarefa", codigoTarefa.ToString() }, { "codigoEmpresa", codigoEmpresa.ToString() } };
			return _client.GetObject<GridTarefa>("DemandaTarefa/Consulta/CarregarGridTarefaPorCodigo", param);
		}

		public GridDemanda CarregarGridDemandaPorCodigo(int codigoDemanda, int codigoEmpresa)
		{
			var param = new Dictionary<string, string> { { "codigoDemanda", codigoDemanda.ToString() }, { "codigoEmpresa", codigoEmpresa.ToString() } };
			return _client.GetObject<GridDemanda>("DemandaTarefa/Consulta/CarregarGridDemandaPorCodigo", param);
		}

		/// <summary>
		/// The date-abertura and date-término queries share their parameters through
		/// CarregarParametros and differ only in route.
		/// </summary>
		public IEnumerable<GridDemanda> CarregarGridDemandasPorDataAbertura(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
		{
			var param = CarregarParametros(codigoEmpresa, dataInicial, dataFinal);

			return _client.GetListaObjeto<GridDemanda>("DemandaTarefa/Consulta/CarregarDemandasPorDataAbertura", param);
		}

		public IEnumerable<GridDemanda> CarregarGridDemandasPorDataTermino(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
		{
			var param = CarregarParametros(codigoEmpresa, dataInicial, dataFinal);

			return _client.GetListaObjeto<GridDemanda>("DemandaTarefa/Consulta/CarregarDemandasPorDataTermino", param);
		}

		/// <summary>
		/// Gives the same keys and UTC "u" formatting as the inline dictionaries of the period task
		/// queries.
		/// </summary>
		private Dictionary<string, string> CarregarParametros(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
		{
			return new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "dataInicial", string.Format("{0:u}", dataInicial.ToUniversalTime()) }, { "dataFinal", string.Format("{0:u}", dataFinal.ToUniversalTime()) } };
		}

		public IEnumerable<ColaboradoresRelatorioDemanda> CarregarColaboradoresDemanda(int codigoDemanda, int codigoEmpresa)
		{
			var param = new Dictionary<string, string> { { "codigoDemanda", codigoDemanda.ToString() } };
			return _client.GetListaObjeto<ColaboradoresRelatorioDemanda>("DemandaTarefa/Consulta/CarregarColaboradoresDemanda", param);
		}

		public IEnumerable<ColaboradoresRelatorioTarefa> CarregarColaboradoresTarefa(int codigoTarefa, int codigoEmpresa)
		{
			var param = new Dictionary<string, string> { { "codigoTarefa", codigoTarefa.ToString() }, { "codigoEmpresa", codigoEmpresa.ToString() } };
			return _client.GetListaObjeto<ColaboradoresRelatorioTarefa>("DemandaTarefa/Consulta/CarregarColaboradoresTarefa", param);
		}

		/// <summary>
		/// The service-type code is sent under the generic key "codigoGrupoPai", matching the other
		/// linkage routes.
		/// </summary>
		public IEnumerable<Medidas> CarregarVinculacao_TipoServico_Medidas(int codigoEmpresa, int codigoTipoServico)
		{
			var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoGrupoPai", codigoTipoServico.ToString() } };
			return _client.GetListaObjeto<Medidas>("DemandaTarefa/Consulta/CarregarVinculacao_TipoServico_Medidas", param);
		}

		public IEnumerable<Colaborador> CarregarColaboradores(int codigoEmpresa)
		{
			var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };
			return _client.GetListaObjeto<Colaborador>("DemandaTarefa/Consulta/CarregarColaboradores", param);
		}

		/// <summary>
		/// Reads one task entity by its code without any mapping.
		/// </summary>
		public Contexto.DemandaTarefa.Entidades.Tarefa CarregarTarefa(int codigo)
		{
			var param = new Dictionary<string, string> { { "codigo", codigo.ToString() } };
			return _client.GetObject<Contexto.DemandaTarefa.Entidades.Tarefa>("DemandaTarefa/Consulta/CarregarTarefa", param);
		}

		/// <summary>
		/// Reads one demand entity by its code, also without mapping.
		/// </summary>
		public Demanda CarregarDemanda(int codigo)
		{
			var param = new Dictionary<string, string> { { "codigo", codigo.ToString() } };
			return _client.GetObject<Contexto.DemandaTarefa.Entidades.Demanda>("DemandaTarefa/Consulta/CarregarDemanda", param);
		}

		/// <summary>
		/// Joins the codes with commas and no trailing separator, whereas CarregarDemandasPorCodigo
		/// sends semicolons with one. For example, [8, 9] becomes "8,9" here.
		/// </summary>
		public IEnumerable<GridDemanda> CarregarGridDemandaPorCodigos(int codigoEmpresa, List<int> codigosDemandas)
		{
			var param = new Dictionary<string, string> { { "codigos", string.Join(",", codigosDemandas) }, { "codigoEmpresa", codigoEmpresa.ToString() } };
			return _client.GetListaObjeto<GridDemanda>("DemandaTarefa/Consulta/CarregarGridDemandaPorCodigos", param);
		}

        /// <summary>
        /// Task counterpart of the method above, using the same comma encoding under "codigos".
        /// </summary>
        public IEnumerable<GridTarefa> CarregarGridTarefaPorCodigos(int codigoEmpresa, List<int> codigosTarefas)
        {
            var param = new Dictionary<string, string> { { "codigos", string.Join(",", codigosTarefas) }, { "codigoEmpresa", codigoEmpresa.ToString() } };

            return _client.GetListaObjeto<GridTarefa>("DemandaTarefa/Consulta/CarregarGridTarefaPorCodigos", param);
        }
        #endregion
    }
}
