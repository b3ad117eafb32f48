/*
 * Answers vehicle-grid queries from an ICache and falls back to a remote query API through
 * IClienteGenerico on a miss, storing what it fetches. The full grid list is cached under one key,
 * and each vehicle is also cached under its own per-vehicle key. Three Setar* methods merge
 * incoming periodic positions, status flags or real-time command positions into the cached list
 * and write the list back. These methods hold _sync, so their read-modify-write steps do not
 * interleave. History by distance goes straight to the remote API and is mapped with AutoMapper.
 * Several interface members throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aplicacao.Geral;
using AutoMapper;
using Dominio.SetoresShape.Contratos.Aplicacao;
using Dominio.SetoresShape.Especificacao;
using Dominio.SetoresShape.Enumeradores;
using Dominio.SetoresShape.ObjetoValor;
using Dominio.SetoresShape.ObjetoValor.Eventos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using Contexto.SetoresShape.Entidades;

namespace Dominio.SetoresShape.Servicos.Aplicacao
{
    public class SetoresShapeConsultaServicoCache : ISetoresShapeConsultaServico
    {
        private ICache _cache;
        private IClienteGenerico _cliente;
        /// <summary>
        /// Taken only by the three Setar* updaters. The plain read methods do not lock.
        /// </summary>
        private object _sync = new object();

        public SetoresShapeConsultaServicoCache(ICache cache, IClienteGenerico cliente)
        {
            _cache = cache;
            _cliente = cliente;

            // Registers the RastreamentoHistorico to HistoricoVeiculo mapping that MapearListaPara
            // relies on in CarregarHistoricoPorMetros. The static AutoMapper configuration is
            // registered again each time an instance is built.
            Mapper.CreateMap<RastreamentoHistorico, HistoricoVeiculo>();
        }


        public IEnumerable<Setor> CarregarSetoresAreasECoordenadas()
        {
            throw new NotSupportedException();
        }

        public IEnumerable<VeiculoItemGrid> CarregarVeiculosPeriodicosGrid()
        {
            // Only a null result counts as a miss, so a cached empty list is returned as is and
            // never fetched again.
            var pVeiculos = _cache.Carregar<IEnumerable<VeiculoItemGrid>>(GerarChaveCache.GetKeyVeiculosGridSetoresShape());

            if (pVeiculos == null)
            {
                //Busca
                pVeiculos = _cliente.GetListaObjeto<VeiculoItemGrid>(@"SetoresShape/Consulta/CarregarVeiculosGridSinVeiculosComPeriodico", new Dictionary<string, string>());

                //Grava
                _cache.Adicionar(GerarChaveCache.GetKeyVeiculosGridSetoresShape(), pVeiculos);
                
                // Also stores each vehicle under its own key, so CarregarVeiculoPeriodicoGrid can
                // find it without calling the remote API.
                foreach (var lVeiculo in pVeiculos)
                {
                    _cache.Adicionar(GerarChaveCache.GetKeyVeiculosGridSetoresShape(lVeiculo.CodigoVeiculo), lVeiculo);
                }
            }
  
            return pVeiculos;
        }

        /// <summary>
        /// For each cached vehicle, the first entry in listaPeriodicos with the same code is
        /// applied. Later duplicates are ignored, and vehicles with no entry stay unchanged. Any
        /// exception is logged and swallowed, and the list is then not written back.
        /// </summary>
        public void SetarAtualizacaoEventosPeriodicosVeiculosCache(IList<TPontoPeriodico> listaPeriodicos)
        {
            lock (_sync)
            {
                try
                {
                    var pVeiculos = CarregarVeiculosPeriodicosGrid();

                    if(pVeiculos != null && pVeiculos.Count() > 0) {
                        foreach (var veiculoCache in pVeiculos)
                        {
                            var periodico = listaPeriodicos.FirstOrDefault(r => r.CodigoVeiculo.Equals(veiculoCache.CodigoVeiculo));
                            if (periodico != null)
                            {
                                // Tracks when the vehicle stopped, and must run before Velocidade
                                // is overwritten below. For example, a cached speed of 40 and a
                                // new speed of 0 at 10:05 sets DataHoraParado to 10:05. A further
                                // 0 reading matches neither branch, so 10:05 is kept, and a later
                                // positive speed clears it.
                                if(periodico.Velocidade <= 0 && veiculoCache.Velocidade > 0)
                                    veiculoCache.DataHoraParado = periodico.DataHora;

                                else if(periodico.Velocidade > 0 && veiculoCache.Velocidade <= 0)
                                    veiculoCache.DataHoraParado = null;

                                veiculoCache.Velocidade = periodico.Velocidade;
                                veiculoCache.DataHora = periodico.DataHora;
                                veiculoCache.Latitude = periodico.Latitude;
                                veiculoCache.Longitude = periodico.Longitude;
                                veiculoCache.Hodometro = (int)periodico.Hodometro;
                                veiculoCache.Horimetro = periodico.Horimetro;
                            }
                        }

                        // Only the list key is rewritten here; the per-vehicle keys are not
                        // touched by this method.
                        _cache.Adicionar(GerarChaveCache.GetKeyVeiculosGridSetoresShape(), pVeiculos);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Copies only ignition and connection state. Unlike the other two updaters, this method
        /// catches nothing, so exceptions reach the caller.
        /// </summary>
        public void SetarAtualizacaoEventosStatusVeiculosCache(IList<TStatusVeiculo> listaStatus)
        {           
            lock(_sync)
            {
                var pVeiculos = CarregarVeiculosPeriodicosGrid();

                if (pVeiculos != null && pVeiculos.Count() > 0)
                {
                    foreach (var veiculoCache in pVeiculos)
                    {
                        var status = listaStatus.FirstOrDefault(r => r.CodigoVeiculo.Equals(veiculoCache.CodigoVeiculo));
                        if (status != null)
                        {
                            veiculoCache.StatusIgnicao = status.Ignicao;
                            veiculoCache.Conectado = status.Conectado;
                        }
                    }

                    _cache.Adicionar(GerarChaveCache.GetKeyVeiculosGridSetoresShape(), pVeiculos);
                }
            }
        }

        public void SetarAtualizacaoStatusComandosTempoReal(TStatusComandoTempoReal statusComandosTempoReal)
        {
            lock (_sync)
            {
                try
                {
                    var pVeiculos = CarregarVeiculosPeriodicosGrid();

                    if (pVeiculos != null && pVeiculos.Count() > 0)
                    {
                        // Targets only the one vehicle named by the status message; if it is not
                        // cached, nothing changes.
                        var veiculoCache = pVeiculos.FirstOrDefault(r => r.CodigoVeiculo.Equals(statusComandosTempoReal.CodigoVeiculo));
                        if (veiculoCache != null)
                        {
                            if (statusComandosTempoReal.Posicoes != null)
                            {
                                // Uses the newest position by DataHora. An empty Posicoes list
                                // yields null, and then nothing is updated or written back.
                                var posicao = statusComandosTempoReal.Posicoes.OrderByDescending(r=>r.DataHora).FirstOrDefault();
                                if (posicao != null)
                                {
                                    if (posicao.Velocidade <= 0 && veiculoCache.Velocidade > 0)
                                        veiculoCache.DataHoraParado = posicao.DataHora;

                                    else if (posicao.Velocidade > 0 && veiculoCache.Velocidade <= 0)
                                        veiculoCache.DataHoraParado = null;

                                    veiculoCache.Velocidade = posicao.Velocidade;
                                    veiculoCache.DataHora = posicao.DataHora;
                                    veiculoCache.Latitude = posicao.Lat;
                                    veiculoCache.Longitude = posicao.Lon;

                                    // Writes the list back only when a position was actually
                                    // applied.
                                    _cache.Adicionar(GerarChaveCache.GetKeyVeiculosGridSetoresShape(), pVeiculos);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        public ConfiguracaoMarker CarregarConfiguracaoMarkerUsuario(int codigoUsuario, int codigoEmpresa)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The client is disposed, but the cache is only dropped, not disposed. After this, any
        /// method that reaches the cache or the client meets a null field.
        /// </summary>
        public void Dispose()
        {
            if(_cliente != null)
            {
                _cliente.Dispose();
                _cliente = null;
            }
            
            _cache = null;
        }

        public UsuarioConfiguracao CarregarConfiguracaoUsuario(int codigoEmpresa)
        {
            throw new NotSupportedException();
        }

        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipo)
        {
            throw new NotSupportedException();
        }

        public VeiculoItemGrid CarregarVeiculoPeriodicoGrid(int codigoVeiculo)
        {
            // Looks in the per-vehicle key first. On a miss, it asks the remote API for that
            // single vehicle, passing codigoVeiculo as a query parameter, and caches the result
            // under the same key.
            var pVeiculo = _cache.Carregar<VeiculoItemGrid>(GerarChaveCache.GetKeyVeiculosGridSetoresShape(codigoVeiculo));

            if (pVeiculo == null)
            {
                pVeiculo = _cliente.GetObject<VeiculoItemGrid>(@"SetoresShape/Consulta/CarregarVeiculoGridComPeriodico", new Dictionary<string, string> { { "codigoVeiculo", codigoVeiculo.ToString() } });
                
                //Grava
                _cache.Adicionar(GerarChaveCache.GetKeyVeiculosGridSetoresShape(codigoVeiculo), pVeiculo);
            }

            return pVeiculo;
        }

        public List<HistoricoVeiculo> CarregarHistoricoVeiculoPorData(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Sends metros and codigoVeiculo as query parameters. A null remote result becomes an
        /// empty list, so callers never receive null.
        /// </summary>
        public IEnumerable<HistoricoVeiculo> CarregarHistoricoPorMetros(int metros, int codigoVeiculo)
        {
            var lQuery = new Dictionary<string, string>();
            lQuery["metros"] = metros.ToString();
            lQuery["codigoVeiculo"] = codigoVeiculo.ToString();

            var retorno = _cliente.GetListaObjeto<RastreamentoHistorico>(@"SetoresShape/Consulta/CarregarRastreamentoHistoricoPorMetros", lQuery);

            if (retorno != null)
                return retorno.MapearListaPara<HistoricoVeiculo>();
            else
                return new List<HistoricoVeiculo>();
        }

        public IEnumerable<TipoVeiculo> CarregarTiposVeiculosConfiguracaoUsuario(int codigoEmpresa)
        {
            throw new NotSupportedException();
        }

        public List<VeiculoItemGrid> FiltrarTempoParado(List<VeiculoItemGrid> listaGrid, bool acima, TiposHoras tipo, string tempo)
        {
            throw new NotSupportedException();
        }
    }
}
