/*
 * Answers vehicle-tracking and sector queries for the application layer by calling relative routes
 * through an injected generic client. Grid, single-vehicle, distance-history and event-update
 * calls go to a SetoresShapeConsultaServicoCache, built in the constructor over the same client
 * and the given cache. The other calls query the client directly, some turning specification
 * objects into queries first. FiltrarTempoParado works purely in memory on grid rows. Dispose
 * releases the client, then the cache service, and nulls both fields, so the instance is not
 * usable afterwards.
 */
#region Usings

using Aplicacao.Geral;
using Contexto.SetoresShape.Entidades;
using Contexto.SetoresShape.Modelo;
using Dominio.Geral.Entidades;
using Dominio.SetoresShape.Componentes.Aplicacao;
using Dominio.SetoresShape.Contratos.Aplicacao;
using Dominio.SetoresShape.Enumeradores;
using Dominio.SetoresShape.Especificacao;
using Dominio.SetoresShape.ObjetoValor;
using Dominio.SetoresShape.ObjetoValor.Eventos;
using Dominio.SetoresShape.ObjetoValor.Filtros;
using Dominio.SetoresShape.ObjetoValor.Helpers;
using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Http.OData;
using OData=System.Web.Http.OData;

#endregion

namespace Dominio.SetoresShape.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class SetoresShapeConsultaServico : ISetoresShapeConsultaServico, IDisposable
    {
        #region Atributos

        /// <summary>
        /// The same client instance is handed to the cache service in the constructor.
        /// </summary>
        private IClienteGenerico _client;
        private ISetoresShapeConsultaServico _servicoCache;

        #endregion

        #region Construtores

        /// <summary>
        /// Also registers a map from RastreamentoHistorico to HistoricoVeiculo in AutoMapper's
        /// static Mapper. That registration is process-wide, not per instance, and repeats on every
        /// construction.
        /// </summary>
        public SetoresShapeConsultaServico(IClienteGenerico client, ICache cache)
        {
            this._client = client;
            _servicoCache = new SetoresShapeConsultaServicoCache(cache, client);
            AutoMapper.Mapper.CreateMap<RastreamentoHistorico, HistoricoVeiculo>();
        }

        #endregion

        #region Comandos

        /// <summary>
        /// Fetches the full sector list, sending no parameters.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresAreasECoordenadas() {
            return this._client.GetListaObjeto<Setor>("SetoresShape/Consulta/CarregarSetoresAreasECoordenadas", null);
        }

        #endregion

        #region Comandos Cacheados

        /// <summary>
        /// Delegated unchanged to the cache service, as are the single-vehicle grid and
        /// distance-history calls further down.
        /// </summary>
        public IEnumerable<VeiculoItemGrid> CarregarVeiculosPeriodicosGrid()
        {
            return this._servicoCache.CarregarVeiculosPeriodicosGrid();
        }
        public void SetarAtualizacaoEventosPeriodicosVeiculosCache(IList<TPontoPeriodico> listaPeriodicos)
        {
            _servicoCache.SetarAtualizacaoEventosPeriodicosVeiculosCache(listaPeriodicos);
        }
        public void SetarAtualizacaoEventosStatusVeiculosCache(IList<TStatusVeiculo> listaStatus)
        {
            _servicoCache.SetarAtualizacaoEventosStatusVeiculosCache(listaStatus);
        }
        public void SetarAtualizacaoStatusComandosTempoReal(TStatusComandoTempoReal statusComandosTempoReal)
        {
            _servicoCache.SetarAtualizacaoStatusComandosTempoReal(statusComandosTempoReal);
        }

        #endregion

        #region Comandos Desmobilizadores

        public object CarregarConfiguracaoUsuario(int codigoUsuario, int codigoEmpresa)
        {
            return this._client.GetListaObjeto<Setor>("SetoresShape/Consulta/CarregarConfiguracaoUsuario", null);
        }
        /// <summary>
        /// Sends both codes as string parameters and reads back a single ConfiguracaoMarker.
        /// </summary>
        public ConfiguracaoMarker CarregarConfiguracaoMarkerUsuario(int codigoUsuario, int codigoEmpresa) {
            var parametros = new Dictionary<string, string>();
            parametros["codigoUsuario"] = codigoUsuario.ToString();
            parametros["codigoEmpresa"] = codigoEmpresa.ToString();
            return this._client.GetObject<ConfiguracaoMarker>("SetoresShape/Consulta/CarregarConfiguracaoMarkerUsuario", parametros);
        }

        #endregion

        #region Inteface IDisposable

        /// <summary>
        /// Each field is disposed only while still set and then cleared, so a second Dispose does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            if (this._client != null)
            {
                this._client.Dispose();
                this._client = null;
            }
            if(this._servicoCache != null)
            {
                this._servicoCache.Dispose();
                this._servicoCache = null;
            }
        }
        #endregion

        /// <summary>
        /// Builds the query from the vehicle and date-range specification, then passes DataHora as
        /// key selector with the true flag. The mapped list is finally sorted by Codigo, so its
        /// order follows Codigo whatever order the client returns.
        /// </summary>
        public List<HistoricoVeiculo> CarregarHistoricoVeiculoPorData(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            var query = SetoresShapeEspecificacao.CarregarHistoricoPorData(codigoVeiculo, dataInicio, dataFim).Satisfeita();
            var historicoVeiculoOrdenado = this._client.GetQuery<RastreamentoHistorico>("SetoresShape/Consulta/CarregarHistoricoVeiculo", query, h => h.DataHora, true).ToList();
            return historicoVeiculoOrdenado.MapearListaPara<HistoricoVeiculo>().OrderBy(h => h.Codigo).ToList();
        }
		
		/// <summary>
		/// Overload taking only the company code: it sends codigoEmpresa and reads one
		/// UsuarioConfiguracao from the same route.
		/// </summary>
		public UsuarioConfiguracao CarregarConfiguracaoUsuario(int codigoEmpresa)
        {
			var parametros = new Dictionary<string, string>();
            parametros["codigoEmpresa"] = codigoEmpresa.ToString();
            return this._client.GetObject<UsuarioConfiguracao>("SetoresShape/Consulta/CarregarConfiguracaoUsuario", parametros);
        }

        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipo)
        {
            // Returns the first match, or the default when no type matches.
            var query = SetoresShapeEspecificacao.CarregarTipoVeiculoPorCodigo(codigoTipo).Satisfeita();
            return this._client.GetQuery<TipoVeiculo>("SetoresShape/Consulta/CarregarTiposVeiculos", query).ToList().FirstOrDefault();
        }

        public VeiculoItemGrid CarregarVeiculoPeriodicoGrid(int codigoVeiculo)
        {
            return this._servicoCache.CarregarVeiculoPeriodicoGrid(codigoVeiculo);
        }

        public IEnumerable<HistoricoVeiculo> CarregarHistoricoPorMetros(int metros, int codigoVeiculo)
        {
            return this._servicoCache.CarregarHistoricoPorMetros(metros, codigoVeiculo);
        }

        /// <summary>
        /// Sends the company code as the only parameter.
        /// </summary>
        public IEnumerable<TipoVeiculo> CarregarTiposVeiculosConfiguracaoUsuario(int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string> {
                {"codigoEmpresa", codigoEmpresa.ToString()}
            };

            return this._client.GetListaObjeto<TipoVeiculo>("SetoresShape/Consulta/CarregarTiposVeiculosConfiguracaoUsuario", parametros);
        }

        /// <summary>
        /// Minutos parses tempo as mm:ss and Horas as hh:mm, and any other type reads it as whole
        /// days. So 15:00 with Minutos is 15 minutes, 02:30 with Horas is 2 h 30 min, and 3
        /// otherwise is 3 days. A string not matching the pattern throws a FormatException.
        /// </summary>
        public List<VeiculoItemGrid> FiltrarTempoParado(List<VeiculoItemGrid> listaGrid, bool acima, TiposHoras tipo, string tempo)
        {
            var listaRetorno = new List<VeiculoItemGrid>();
            TimeSpan tempoParadoConfiguracao = new TimeSpan();
            switch (tipo)
            {
                case TiposHoras.Minutos:
                    tempoParadoConfiguracao = TimeSpan.ParseExact(tempo, @"mm\:ss", CultureInfo.InvariantCulture, TimeSpanStyles.None);
                    break;
                case TiposHoras.Horas:
                    tempoParadoConfiguracao = TimeSpan.ParseExact(tempo, @"hh\:mm", CultureInfo.InvariantCulture, TimeSpanStyles.None);
                    break;
                default:
                    tempoParadoConfiguracao = new TimeSpan(Convert.ToInt32(tempo), 0, 0, 0);
                    break;
            }

            // Comparisons are strict, so a row exactly at the threshold is dropped in both modes.
            // A row without a duration is excluded above and included below. Ignored vehicle types
            // are not exempted here, because TempoCalculado does not consult HelperTempoParado.
            listaGrid.ForEach(x => {
                if (acima)
                {
                    if (x.TempoCalculado.HasValue)
                        if (x.TempoCalculado.Value.TotalSeconds > tempoParadoConfiguracao.TotalSeconds)
                            listaRetorno.Add(x);
                }
                else
                {
                    if (x.TempoCalculado.HasValue)
                    {
                        if (x.TempoCalculado.Value.TotalSeconds < tempoParadoConfiguracao.TotalSeconds)
                            listaRetorno.Add(x);
                    }
                    else if(x.TempoCalculado == null)
                        listaRetorno.Add(x);
                }
            });

            // A new list in input order; listaGrid itself is not changed.
            return listaRetorno;
        }        
    }
}
