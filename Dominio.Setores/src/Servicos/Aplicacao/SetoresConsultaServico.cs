/*
 * Answers queries about sectors, vehicles, alarms, justifications, contestations and measurement
 * history by taking one of two paths. Cache-related queries are forwarded unchanged to a
 * cache-backed service that the constructor builds around the same client and this instance. Every
 * other query builds a dictionary of string parameters and calls a named route on the generic
 * client, through GetListaObjeto, GetObject, GetQuery with a specification filter, or PostObject.
 * Dates are converted to UTC and written with the universal sortable "u" format before being sent.
 * Disposing the instance disposes both the client and the cache-backed service, and
 * CarregarSetoresPorPonto combines a remote load with a local point-in-polygon test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Setores;
using Contexto.Setores.Entidades;
using Dominio.Setores.Contratos.Aplicacao;
using Dominio.Setores.Especificacao;
using Dominio.Setores.ObjetoValor;
using InfraEstrutura.Enumeradores;
using InfraEstrutura.Geral;
using AutoMapper;
using Dominio.Comum.Alarmes.Contrato.Aplicacao;
using Aplicacao.Geral;
using Dominio.Comum.ObjetoValor;
using Dominio.Setores.ObjetoValor.Eventos;
using InfraEstrutura.Util;
using Posicao = InfraEstrutura.Util.Posicao;

namespace Dominio.Setores.Servicos.Aplicacao
{
    /// <summary>
    /// Application-layer query service for sectors. It owns the client and the cache-backed service
    /// created in its constructor, and it releases both when disposed.
    /// </summary>
    [ActiveClassUnityAplicacao]
    public class SetoresConsultaServico : ISetoresConsultaServico
    {
        /// <summary>
        /// Client used by every method that calls a route directly. The same instance is also
        /// handed to the cache-backed service, and Dispose releases it.
        /// </summary>
        private readonly IClienteGenerico _client;
        /// <summary>
        /// Typed as the same interface this class implements, but it is built in the constructor
        /// rather than injected, so it is always the cache-backed implementation.
        /// </summary>
        private readonly ISetoresConsultaServico _servicoCache;

        /// <summary>
        /// The cache and the alarm service are never stored on this class; they only reach the
        /// cache-backed service built below.
        /// </summary>
        public SetoresConsultaServico(IClienteGenerico client, ICache cache, IAlarmesConsultaServico comumServico)
        {
            _client = client;
            // Passes this instance into the cache-backed service, so the two objects hold
            // references to each other and share one client. Creating a second instance of this
            // class therefore also creates a second, separate cache-backed service.
            _servicoCache = new SetoresConsultaServicoCache(cache, client, comumServico, this);
            // Registers a RastreamentoHistorico to Historico mapping through AutoMapper's static
            // API. Because the mapping is global, it takes effect for the whole process and is
            // registered again each time an instance is constructed.
            Mapper.CreateMap<Contexto.Setores.Entidades.RastreamentoHistorico, Historico>();
        }

        /// <summary>
        /// This method and every one down to CarregarGridSetores forward their arguments unchanged
        /// to the cache-backed service and return whatever it returns. Their behaviour is defined
        /// there, not in this class.
        /// </summary>
        public void RemoverSetor(IList<TSetor> setores)
        {
            _servicoCache.RemoverSetor(setores);
        }

        public void AdicionarSetor(IList<TSetor> setores)
        {
            _servicoCache.AdicionarSetor(setores);
        }

        public void AtualizarSetor(IList<TSetor> setores)
        {
            _servicoCache.AtualizarSetor(setores);
        }

        public void AtualizarUltimoValorTrena(TVeiculoUltimaTrena veiculosTrenas)
        {
            _servicoCache.AtualizarUltimoValorTrena(veiculosTrenas);
        }

        public void AtualizarCacheCoordenadasSetor(int codigoSetor)
        {
            _servicoCache.AtualizarCacheCoordenadasSetor(codigoSetor);
        }

        /// <summary>
        /// Returns exactly what the cache-backed service returns; this class does not copy or
        /// filter the result.
        /// </summary>
        public IEnumerable<SetorEvento> CarregarSetoresPlanejado()
        {
            return _servicoCache.CarregarSetoresPlanejado();
        }

        public SetorEvento CarregarSetorVeiculoCache(TSetor setor)
        {
            return _servicoCache.CarregarSetorVeiculoCache(setor);
        }

        /// <summary>
        /// The forceCache flag is passed through untouched, and its meaning is decided by the
        /// cache-backed service.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresAreasECoordenadas(bool forceCache)
        {
            return _servicoCache.CarregarSetoresAreasECoordenadas(forceCache);
        }

        public Veiculo CarregarVeiculoPorCodigo(int codigoVeiculo)
        {
            return _servicoCache.CarregarVeiculoPorCodigo(codigoVeiculo);
        }

        public void AlterarCumprimentoPacman(TSetorCumprimentoPacMan pacman)
        {
            _servicoCache.AlterarCumprimentoPacman(pacman);
        }

        public List<SetorEvento> CarregarSetorCodigoCache(int codigoSetor)
        {
            return _servicoCache.CarregarSetorCodigoCache(codigoSetor);
        }

        public void AtualizarVeiculoOrigemEventoStatus(TStatusVeiculo status)
        {
            _servicoCache.AtualizarVeiculoOrigemEventoStatus(status);
        }

        public double? CarregarPorcentagemPorSetor(int codigoSetor, DateTime dt)
        {
            return _servicoCache.CarregarPorcentagemPorSetor(codigoSetor, dt);
        }

        public void AtualizarVeiculoOrigemEventoPeriodico(TPontoPeriodico periodico)
        {
            _servicoCache.AtualizarVeiculoOrigemEventoPeriodico(periodico);
        }

        public StatusSetor CarregarUltimoApontamento(int codigoVeiculo, string sessao)
        {
            return _servicoCache.CarregarUltimoApontamento(codigoVeiculo, sessao);
        }

        public SetorPorcentagem ConsultarPorcentagemSetor(int codigoSetor, DateTime dtExecucao)
        {
            return _servicoCache.ConsultarPorcentagemSetor(codigoSetor, dtExecucao);
        }

        public VeiculoAtualizado CarregarVeiculoAtualizadoUltimaPosicaoStatus(int codigoVeiculo)
        {
            return _servicoCache.CarregarVeiculoAtualizadoUltimaPosicaoStatus(codigoVeiculo);
        }

        public StatusSetor CarregarUltimoApontamentoSetorInexistente(int codigoVeiculo, string sessao)
        {
            return _servicoCache.CarregarUltimoApontamentoSetorInexistente(codigoVeiculo, sessao);
        }

        /// <summary>
        /// The default of false for reciclar applies only to calls made through this class type;
        /// the value is always forwarded explicitly.
        /// </summary>
        public IEnumerable<VeiculoAtualizado> CarregarVeiculosAtualizadosUltimaPosicaoStatus(bool reciclar = false)
        {
            return _servicoCache.CarregarVeiculosAtualizadosUltimaPosicaoStatus(reciclar);
        }

        public IEnumerable<GridSetores> CarregarGridSetores(int codigoUsuario, DateTime data, List<int> listaOperacoes)
        {
            return _servicoCache.CarregarGridSetores(codigoUsuario, data, listaOperacoes);
        }

        /// <summary>
        /// The date is first converted with ToUniversalTime, because the "u" format writes the
        /// value in the form yyyy-MM-dd HH:mm:ss followed by Z without converting it. A DateTime
        /// whose Kind is Local or Unspecified is treated as local time by ToUniversalTime.
        /// </summary>
        public IEnumerable<Pacman> CarregarPacmans(int codigoSetor, DateTime data)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>
            {
                {"codigoSetor", codigoSetor.ToString()},
                {"data", string.Format("{0:u}", data.ToUniversalTime())}
            };

            return 
                _client.GetListaObjeto<Pacman>("Setores/Consulta/CarregarPacmans", parametros);
        }

        /// <summary>
        /// Dictionary keys, not their order, identify each parameter. The key spellings must match
        /// what the route expects.
        /// </summary>
        public IEnumerable<VeiculoViagemSetor> CarregarVeiculosViagem(int codigoSetor, int codigoEmpresa, int codigoUsuario, DateTime dataExecucao)
        {
            var parametros = new Dictionary<string, string> {
                                {"codigoSetor", codigoSetor.ToString()},
                                {"codigoUsuario", codigoUsuario.ToString()},
                                {"dataExecucao", string.Format("{0:u}", dataExecucao.ToUniversalTime())},
                                {"codigoEmpresa", codigoEmpresa.ToString()},
                            };

            return _client.GetListaObjeto<VeiculoViagemSetor>("Setores/Consulta/CarregarVeiculosViagem", parametros);
        }

        /// <summary>
        /// The response is deserialized directly into a sequence of integer sector codes.
        /// </summary>
        public IEnumerable<int> CarregarCodigosSetoresPorUsuario(int codigoUsuario)
        {
            var parametros = new Dictionary<string, string> { { "codigoUsuario", codigoUsuario.ToString() } };

            return _client.GetListaObjeto<int>("Setores/Consulta/CarregarCodigosSetoresPorUsuario", parametros);
        }

        /// <summary>
        /// The only method here that sends its argument as a posted object instead of a string
        /// parameter dictionary. The whole validation object goes to the route, and the result
        /// comes back as a sector list.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresAfetadosPeloReprocessamento(ValidacaoVeiculosColetaReprocessamento validacaoVeiculosColetas)
        {
            return _client.PostObject<IEnumerable<Setor>, ValidacaoVeiculosColetaReprocessamento>("Setores/Consulta/CarregarSetoresAfetadosPeloReprocessamento", validacaoVeiculosColetas);
        }

        /// <summary>
        /// Wraps each sector returned for the user in a SetorPorcentagem stamped with today's local
        /// date.
        /// </summary>
        public IEnumerable<SetorPorcentagem> CarregarSetoresAreasECoordenadasPorUsuario(int codigoUsuario)
        {
            var parametros = new Dictionary<string, string> { { "codigoUsuario", codigoUsuario.ToString() } };

            var res = _client.GetListaObjeto<Setor>("Setores/Consulta/CarregarSetoresAreasECoordenadasPorUsuario", parametros);

            // If the client returns null, the null-conditional operator makes this method return
            // null instead of an empty sequence. Select is deferred, so DateTime.Now.Date is read
            // on each enumeration and not when the method returns.
            return res?.Select(item => new SetorPorcentagem
            {
                Setor = item,
                DataExecucao = DateTime.Now.Date
            });
        }

        /// <summary>
        /// Builds the filter from a specification and asks the query route to order by DataHora.
        /// Each record is then copied by hand into a Historico using five fields: code, latitude,
        /// longitude, timestamp and speed.
        /// </summary>
        public IEnumerable<Historico> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            var filtro = SetoresEspecificacao.CarregarHistoricoPorData(codigoVeiculo, dataInicio, dataFim).Satisfeita();

            IEnumerable<RastreamentoHistorico> lista =
                _client.GetQuery<RastreamentoHistorico>("Setores/Consulta/CarregarRastreamentosHistoricos", filtro, h => h.DataHora, true);

            var retorno = new List<Historico>();
            
            // A null response produces an empty list, so callers never receive null from this
            // overload.
            if (lista != null)
            {
                lista.ToList().ForEach(h => retorno.Add(new Historico
                {
                    Codigo = h.Codigo,
                    Latitude = h.Latitude,
                    Longitude = h.Longitude,
                    DataHora = h.DataHora,
                    Velocidade = h.Velocidade
                }));
            }

            return retorno;
        }

        /// <summary>
        /// Materializing with ToList gives callers a concrete list, so the response is not
        /// re-enumerated later.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresPorCodigoUsuario(int codigoUsuario)
        {
            var parametros = new Dictionary<string, string> { { "codigoUsuario", codigoUsuario.ToString() } };

            IEnumerable<Setor> setoresPorUsuario = _client.GetListaObjeto<Setor>("Setores/Consulta/CarregarSetoresPorCodigoUsuario", parametros);

            return setoresPorUsuario.ToList();
        }

        /// <summary>
        /// SingleOrDefault returns null when no alarm matches and throws when the filter matches
        /// more than one.
        /// </summary>
        public VeiculoAlarme CarregarAlarmePorCodigoDetalhes(int codigoAlarme)
        {
            var filtro = SetoresEspecificacao.CarregarAlarmePorCodigo(codigoAlarme).Satisfeita();

            IEnumerable<VeiculoAlarme> veiculoAlarme = _client.GetQuery<VeiculoAlarme>("Setores/Consulta/CarregarVeiculosAlarmes", filtro);

            return veiculoAlarme.SingleOrDefault();
        }

        /// <summary>
        /// Filters justifications by origin rule and a list of link codes through a specification.
        /// The overload further down reaches the same route with plain string parameters instead.
        /// </summary>
        public IEnumerable<Justificativas> CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, List<int> listaVinculacaoJustificativa)
        {
            var filtro = SetoresEspecificacao.CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, listaVinculacaoJustificativa).Satisfeita();

            return _client.GetQuery<Justificativas>("Setores/Consulta/CarregarJustificativas", filtro);
        }

        /// <summary>
        /// When codigoSetor has no value, the literal text "null" is sent as the parameter rather
        /// than an empty or missing entry.
        /// </summary>
        public DetalheSetor CarregarDetalhesPlanejamentoSetor(int? codigoSetor, DateTime data, int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string>
            {
                // ReSharper disable once RedundantToStringCall
                { "codigoSetor", codigoSetor.HasValue ? codigoSetor.Value.ToString() : "null" },
                { "data", string.Format("{0:u}", data.ToUniversalTime()) },
                { "codigoEmpresa", codigoEmpresa.ToString() }
            };

            return _client.GetObject<DetalheSetor>("Setores/Consulta/CarregarDetalhesPlanejamentoSetor", parametros);
        }

        /// <summary>
        /// Returns the single object deserialized from the route.
        /// </summary>
        public SetoresDescumpridosAlarmes CarregarSetoresDescumpridosAlarmes(int codigoSetor, DateTime data)
        {
            var parametros = new Dictionary<string, string> { { "codigoSetor", codigoSetor.ToString() }, { "data", string.Format("{0:u}", data.ToUniversalTime()) } };

            return _client.GetObject<SetoresDescumpridosAlarmes>("Setores/Consulta/CarregarSetoresDescumpridosAlarmes", parametros); ;
        }

        /// <summary>
        /// take and skip are forwarded as paging values. The vehicle codes and status strings are
        /// sent exactly as given, with no parsing or validation in this class.
        /// </summary>
        public IEnumerable<AlarmeSetor> CarregarAlarmes(int codigoSetor, DateTime dataExecucao, string codigosVeiculo, string status, int take, int skip)
        {
            var parametros = new Dictionary<string, string>
            {
                    {"codigoSetor", codigoSetor.ToString()},
                    {"dataExecucao", string.Format("{0:u}", dataExecucao.ToUniversalTime())},
                    {"codigoVeiculos",  codigosVeiculo},
                    {"statusSelecionado", status},
                    {"take", take.ToString()},
                    {"skip", skip.ToString()}
            };

            return _client.GetListaObjeto<AlarmeSetor>("Setores/Consulta/CarregarAlarmes", parametros);
        }

        /// <summary>
        /// Maps the records to Historico only when at least one is returned. Both a null response
        /// and an empty response yield a new empty list.
        /// </summary>
        public IEnumerable<Historico> CarregarContextosAlarmesGenericos(int codigoVeiculo, DateTime dataHoraAlarme)
        {
            var parametrosEnvio = new Dictionary<string, string>
            {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "dataHoraAlarme", string.Format("{0:u}", dataHoraAlarme.ToUniversalTime()) }
            };

            var rastreamentos = _client.GetListaObjeto<RastreamentoHistorico>("Setores/Consulta/CarregarContextosAlarmesGenericos", parametrosEnvio);

            return (rastreamentos?.Any() ?? false)
                        ? rastreamentos.MapearListaPara<Historico>()
                        : new List<Historico>();
        }

        /// <summary>
        /// Overload of CarregarHistoricoPorData keyed by sector and a single date instead of a
        /// vehicle and a range. It calls a different route and returns HistoricoVeiculo items
        /// without mapping them.
        /// </summary>
        public IEnumerable<HistoricoVeiculo> CarregarHistoricoPorData(int codigoSetor, DateTime data)
        {
            var parametros = new Dictionary<string, string>
            {
                    { "codigoSetor", codigoSetor.ToString() },
                    { "data", string.Format("{0:u}", data.ToUniversalTime()) }
            };

            return _client.GetListaObjeto<HistoricoVeiculo>("Setores/Consulta/CarregarHistoricoPorSetor", parametros);
        }

        /// <summary>
        /// Returns the raw RastreamentoHistorico records. Unlike the vehicle overload of
        /// CarregarHistoricoPorData, nothing is converted to Historico.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoVeiculoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "dataHoraInicio", string.Format("{0:u}", dataHoraInicio.ToUniversalTime()) },
                { "dataHoraFim", string.Format("{0:u}", dataHoraFim.ToUniversalTime()) }
            };

            return _client.GetListaObjeto<RastreamentoHistorico>("Setores/Consulta/CarregarHistoricoVeiculoPorData", parametros);
        }

        /// <summary>
        /// Uses the same sector and date parameters as CarregarRotasPlanejadas further down but
        /// calls a different route.
        /// </summary>
        public IEnumerable<SetorRota> CarregarSetorPlanejado(int codigoSetor, DateTime data)
        {
            var parametros = new Dictionary<string, string>
            {
                    {"codigoSetor", codigoSetor.ToString()},
                    {"data", string.Format("{0:u}", data.ToUniversalTime())}
            };

            return _client.GetListaObjeto<SetorRota>("Setores/Consulta/CarregarSetorPlanejado", parametros);
        }

        public IEnumerable<RotaCompletaSetor> CarregarRotaCompleta(int codigoSetor, DateTime data)
        {
            var parametros = new Dictionary<string, string>
            {
                    { "codigoSetor", codigoSetor.ToString() },
                    { "data", string.Format("{0:u}", data.ToUniversalTime()) }
            };

            return _client.GetListaObjeto<RotaCompletaSetor>("Setores/Consulta/CarregarRotaCompleta", parametros);
        }

        /// <summary>
        /// Returns null, not an empty list, when the client returns null, because of the
        /// null-conditional ToList.
        /// </summary>
        public List<ContestacaoOV> CarregarContestacao(int codigoSetor, DateTime data)
        {
            var parametros = new Dictionary<string, string>
            {
                    {"codigoSetor", codigoSetor.ToString()},
                    { "data", string.Format("{0:u}", data.ToUniversalTime()) }
            };

            var contestacoes = _client.GetListaObjeto<ContestacaoOV>("Setores/Consulta/CarregarContestacao", parametros);
            return contestacoes?.ToList();
        }

        public IEnumerable<GridSetoresContestacao> CarregarGridSetoresUsuarioContestacao(int codigoUsuario, DateTime data)
        {
            var parametros = new Dictionary<string, string>
            {
                {"codigoUsuario", codigoUsuario.ToString()},
                { "data", string.Format("{0:u}", data.ToUniversalTime()) }
            };

            return _client.GetListaObjeto<GridSetoresContestacao>("Setores/Consulta/CarregarGridSetoresUsuarioContestacao", parametros);
        }

        /// <summary>
        /// The route name, CarregarPlanejamentoHistoricoSetor, differs from the method name, so
        /// search by route when tracing the server side.
        /// </summary>
        public IEnumerable<HistoricoColetaVeiculo> CarregarHistoricoVeiculosSetor(int codigoSetor, DateTime data)
        {
            var parametros = new Dictionary<string, string>
            {
                {"codigoSetor", codigoSetor.ToString()},
                { "data", string.Format("{0:u}", data.ToUniversalTime()) }
            };

            return _client.GetListaObjeto<HistoricoColetaVeiculo>("Setores/Consulta/CarregarPlanejamentoHistoricoSetor", parametros);
        }

        /// <summary>
        /// Returns the same DetalheSetor type as CarregarDetalhesPlanejamentoSetor but requires a
        /// sector code and sends no company.
        /// </summary>
        public DetalheSetor CarregarPlanejamentoVeiculos(int codigoSetor, DateTime data)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoSetor", codigoSetor.ToString() },
                { "data", string.Format("{0:u}", data.ToUniversalTime()) }
            };

            return _client.GetObject<DetalheSetor>("Setores/Consulta/CarregarPlanejamentoVeiculos", parametros);
        }

        /// <summary>
        /// Shares the CarregarJustificativas route with other justification queries and selects by
        /// link code through its own specification.
        /// </summary>
        public IEnumerable<Justificativas> CarregarJustificativaTrechos(int codigoVinculacaoJustTrechos)
        {
            var filtro = SetoresEspecificacao.CarregarJustificativaTrechosPorCodigoVinculacao(codigoVinculacaoJustTrechos).Satisfeita();

            return _client.GetQuery<Justificativas>("Setores/Consulta/CarregarJustificativas", filtro);
        }

        public IEnumerable<Pacman> CarregaOcorrenciasPacmanPorAlarme(int codigoAlarme)
        {
            var parametros = new Dictionary<string, string> { { "codigoAlarme", codigoAlarme.ToString() } };

            return _client.GetListaObjeto<Pacman>("Setores/Consulta/CarregaOcorrenciasPacmanPorAlarme", parametros);
        }

        /// <summary>
        /// The only cache-delegating method placed among the direct calls; it forwards all three
        /// arguments unchanged.
        /// </summary>
        public IEnumerable<GridSetores> CarregarSetoresUsuario(int codigoUsuario, int codigoEmpresa, List<int> listaOperacoes)
        {
            return _servicoCache.CarregarSetoresUsuario(codigoUsuario, codigoEmpresa, listaOperacoes);
        }

        public Setor CarregarSetorPorCodigo(int codigoSetor)
        {
            var parametros = new Dictionary<string, string> { { "codigoSetor", codigoSetor.ToString() } };

            return _client.GetObject<Setor>("Setores/Consulta/CarregarSetorPorCodigo", parametros);
        }

        public IEnumerable<SetorRota> CarregarRotasPlanejadas(int codigoSetor, DateTime data)
        {
            var parametros = new Dictionary<string, string>
            {
                    { "codigoSetor", codigoSetor.ToString() },
                    { "data", string.Format("{0:u}", data.ToUniversalTime()) }
            };

            return _client.GetListaObjeto<SetorRota>("Setores/Consulta/CarregarRotasPlanejadas", parametros);
        }

        /// <summary>
        /// FirstOrDefault keeps the first match and never throws on several matches, unlike the
        /// SingleOrDefault used for alarms above.
        /// </summary>
        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipo)
        {
            var filtro = SetoresEspecificacao.CarregarTipoVeiculoPorCodigo(codigoTipo).Satisfeita();

            IEnumerable<TipoVeiculo> tiposVeiculos = _client.GetQuery<TipoVeiculo>("Setores/Consulta/CarregarTiposVeiculos", filtro);

            return tiposVeiculos.FirstOrDefault();
        }

        public IEnumerable<ApontamentosVeiculo> CarregarApontamentosSetor(int codigo)
        {
            var parametros = new Dictionary<string, string> { { "codigo", codigo.ToString() } };

            return _client.GetListaObjeto<ApontamentosVeiculo>("Setores/Consulta/CarregarApontamentosSetor", parametros);
        }

        /// <summary>
        /// The session string goes out as given, so a null session becomes a null parameter value.
        /// </summary>
        public ApontamentosVeiculo CarregarUltimaAtividadeSetor(int codigoVeiculo, int codigoSetor, string sessao)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "codigoSetor", codigoSetor.ToString() },
                { "sessao", sessao }
            };

            return _client.GetObject<ApontamentosVeiculo>("Setores/Consulta/CarregarUltimaAtividadeSetor", parametros);
        }

        public PacmansRealizado CarregarPacmansNaoCumpridos(int codigoSetorCumprimento, int codigoVeiculo)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoSetorCumprimento", codigoSetorCumprimento.ToString() },
                { "codigoVeiculo", codigoVeiculo.ToString() }
            };

            return _client.GetObject<PacmansRealizado>("Setores/Consulta/CarregarPacmansNaoCumpridos", parametros);
        }

        public IEnumerable<Pacman> CarregarPacmansCumprimento(int codigoSetorCumprimento)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoSetorCumprimento", codigoSetorCumprimento.ToString() }
            };

            return _client.GetListaObjeto<Pacman>("Setores/Consulta/CarregarPacmansCumprimento", parametros);
        }

        public VeiculoATelemetriaMotorista CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoAlarme", codigoAlarme.ToString() }
            };

            return _client.GetObject<VeiculoATelemetriaMotorista>("Setores/Consulta/CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme", parametros);
        }

        public EmpresaConfiguracao CarregarConfiguracaoEmpresa(int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string>
                {
                    { "codigoEmpresa", codigoEmpresa.ToString() }
                };

            return _client.GetObject<EmpresaConfiguracao>("Setores/Consulta/CarregarConfiguracaoEmpresa", parametros);
        }

        /// <summary>
        /// Sends the link collection as whatever its ToString returns. The route is the one the
        /// specification-based overload uses, but here it gets name/value parameters.
        /// </summary>
        public IEnumerable<Justificativas> CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, int codigoEmpresa, Vinculacoes listaVinculacoes)
        {
            var parametros = new Dictionary<string, string>
            {
                { "regraOrigem", regraOrigem },
                { "codigoEmpresa", codigoEmpresa.ToString() },
                { "vinculacao", listaVinculacoes.ToString() }
            };

            return _client.GetListaObjeto<Justificativas>("Setores/Consulta/CarregarJustificativas", parametros);
        }

        public IEnumerable<JustificativaCache> CarregarJustificativa(int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoEmpresa", codigoEmpresa.ToString() }
            };

            return _client.GetListaObjeto<JustificativaCache>("Setores/Consulta/CarregarJustificativa", parametros);
        }

        public IEnumerable<ContestacaoJustificativa> CarregarJustificativasSetor(int codigoSetor, DateTime dataColeta, int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string>
            {
                {"codigoSetor", codigoSetor.ToString()},
                {"dataColeta", string.Format("{0:u}", dataColeta.ToUniversalTime())},
                {"codigoEmpresa", codigoEmpresa.ToString()}
            };

            return _client.GetListaObjeto<ContestacaoJustificativa>("Setores/Consulta/CarregarJustificativasSetor", parametros);
        }

        public IEnumerable<ContestacaoPendente> CarregarContestacoesPendentes(int codigoUsuario, string listaOperacoes)
        {
            var parametros = new Dictionary<string, string>
            {
                {"codigoUsuario", codigoUsuario.ToString()},
                {"listaOperacoes", listaOperacoes},
            };

            return _client.GetListaObjeto<ContestacaoPendente>("Setores/Consulta/CarregarContestacoesPendentes", parametros);
        }

        /// <summary>
        /// Loads every sector visible to the user and keeps those whose areas contain the given
        /// point, in the order they were loaded.
        /// </summary>
        public List<Setor> CarregarSetoresPorPonto(double latitude, double longitude, int codigoUsuario)
        {
            var setores = CarregarSetoresAreasECoordenadasPorUsuario(codigoUsuario).Select(x => x.Setor).ToList();
            var listaSetores = new List<Setor>();

            setores.ForEach(setor =>
            {
                // Each area becomes one polygon of Posicao points, with latitude and longitude
                // cast to double. An area without coordinates becomes an empty polygon instead of
                // being skipped, so the list of polygons still has one entry per area.
                var posicoesSetor = setor.Areas.Select(a => (a.Coordenadas != null) ? a.Coordenadas.Select(c => new Posicao((double)c.Latitude, (double)c.Longitude)).ToList() : new List<Posicao>());

                // The point is built from latitude then longitude, matching the order used for the
                // area vertices. The sector is added once if the point falls in any of its
                // polygons.
                if (IdentificaPontoForma.IsPointInListPolygon(posicoesSetor.ToList(), new Posicao(latitude, longitude), true))
                    listaSetores.Add(setor);
            });

            return listaSetores;
        }

        /// <summary>
        /// Operation codes are joined with commas, so a list of 1, 2 and 3 is sent as "1,2,3". The
        /// boolean is sent as "True" or "False".
        /// </summary>
        public Referencias CarregarClientesEReferencias(List<int> listaOperacoes, bool prefeitura, int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string>
            {
                { "listaOperacoes", string.Join(",", listaOperacoes) },
                { "prefeitura", prefeitura.ToString() },
                { "codigoEmpresa", codigoEmpresa.ToString() }
            };

            return _client.GetObject<Referencias>("Setores/Consulta/CarregarClientesEReferencias", parametros);
        }

        /// <summary>
        /// Calls a VeiculosGenerico route, not a Setores one. The enum is sent as its member name
        /// through ToString.
        /// </summary>
        public TipoReferenciaForma CarregarTipoReferenciaFormaPorCodigoDoTipo(int codigoTipoReferencia, Enumeradores.TipoReferencia tipoReferencia)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoTipoReferencia", codigoTipoReferencia.ToString() },
                { "tipoReferencia", tipoReferencia.ToString() }
            };

            return _client.GetObject<TipoReferenciaForma>("VeiculosGenerico/Consulta/CarregarTipoReferenciaFormaPorCodigoDoTipo", parametros);
        }

        /// <summary>
        /// Joins operation codes into one comma-separated string, the same way
        /// CarregarClientesEReferencias does.
        /// </summary>
        public IEnumerable<TiposReferencias> CarregarTiposReferencias(List<int> listaOperacoes, int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string>
            {
                { "listaOperacoes", string.Join(",", listaOperacoes) },
                { "codigoEmpresa", codigoEmpresa.ToString() }
            };

            return _client.GetListaObjeto<TiposReferencias>("Setores/Consulta/CarregarTiposReferencias", parametros);
        }

        #region IDisposable Support

        /// <summary>
        /// Standard dispose pattern: managed cleanup runs here, and SuppressFinalize stops the
        /// finalizer from running again afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed resources are released only when disposing is true. The finalizer passes false,
        /// so in that path nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The cache-backed service was built with this same client, so the client's
                // lifetime ends here for both objects.
                _client?.Dispose();
                _servicoCache?.Dispose();
            }
        }

        /// <summary>
        /// Calls Dispose(false), which currently does nothing because only managed cleanup exists.
        /// </summary>
        ~SetoresConsultaServico()
        {
            // Não altere este código. Coloque o código de limpeza no Dispose(bool disposing) acima.
            Dispose(false);
        }

        /// <summary>
        /// Loads navigator occurrence records for one sector fulfilment and one vehicle.
        /// </summary>
        public IEnumerable<OcorrenciaNavegador> CarregarOcorrenciaNavegadorFoto(int codigoSetorCumprimento, int codigoVeiculo)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoSetorCumprimento", codigoSetorCumprimento.ToString() },
                { "codigoVeiculo", codigoVeiculo.ToString() }
            };

            return _client.GetListaObjeto<OcorrenciaNavegador>("Setores/Consulta/CarregarOcorrenciaNavegadorFoto", parametros);
        }

        /// <summary>
        /// The codes are forwarded as one string in whatever format the caller built.
        /// </summary>
        public IEnumerable<ViaObstruida> CarregarViaObstruida(string codigos)
        {
            var par = new Dictionary<string, string>
            {
                {"codigos", codigos}
            };

            return _client.GetListaObjeto<ViaObstruida>("Setores/Consulta/CarregarViaObstruida", par);
        }

        public IEnumerable<CumprimentoSetor> CarregarCumprimentosSetor(int codigoSetor, DateTime data)
        {
            var par = new Dictionary<string, string>
            {
                { "codigoSetor", codigoSetor.ToString() },
                { "data", string.Format("{0:u}", data.ToUniversalTime()) }
            };

            return _client.GetListaObjeto<CumprimentoSetor>("Setores/Consulta/CarregarCumprimentosSetor", par);
        }

        /// <summary>
        /// A missing end date is sent as a null parameter value; otherwise it is converted to UTC
        /// and formatted like the start date.
        /// </summary>
        public IEnumerable<HistoricoTrena> CarregarDadosGraficoTrena(int codigoSetorRealizado, int codigoVeiculo, DateTime dataInicio, DateTime? dataFim)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>
            {
                { "codigoSetorRealizado", codigoSetorRealizado.ToString()},
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "dataInicio", string.Format("{0:u}", dataInicio.ToUniversalTime()) },
                { "dataFim", dataFim != null ? string.Format("{0:u}", dataFim.Value.ToUniversalTime()) : null }
            };

            return _client.GetListaObjeto<HistoricoTrena>("Setores/Consulta/CarregarDadosGraficoTrena", parametros);
        }

        /// <summary>
        /// Both ends of the range are required and formatted the same way, unlike
        /// CarregarDadosGraficoTrena, whose end date is optional.
        /// </summary>
        public IEnumerable<HistoricoTrena> CarregarDadosTrena(int codigoVeiculo, System.DateTime dataInicio, System.DateTime dataFim)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>
            {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "dataInicio", string.Format("{0:u}", dataInicio.ToUniversalTime()) },
                { "dataFim", string.Format("{0:u}", dataFim.ToUniversalTime()) }
            };

            return _client.GetListaObjeto<HistoricoTrena>("Setores/Consulta/CarregarDadosTrena", parametros);
        }
        #endregion
    }
}
