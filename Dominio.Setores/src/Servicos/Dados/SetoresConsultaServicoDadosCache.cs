/*
 * Serves sector queries by forwarding almost every call to an inner ISetoresConsultaServicoDados,
 * while keeping the full list of sectors with areas and coordinates in ICache under one key built
 * by GerarChaveCache. That list is read from the cache first and reloaded from the inner service
 * when it is absent or when a reload is forced; a full reload through
 * CarregarSetoresAreasECoordenadas also announces itself on an ActiveMQ queue. Single-sector
 * lookups filter the cached list and, on a miss, patch it through AtualizarCacheCoordenadasSetor.
 * The detail builders combine realized sectors, pacmans, occurrences, tracking history and driver
 * names into DetalheSetor and history objects, using the AutoMapper maps that the constructor
 * registers.
 */
using System;
using Contexto.Setores.Entidades;
using Dominio.Setores.Contratos.Dados;
using Dominio.Setores.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using System.Collections.Generic;
using Aplicacao.Geral;
using System.Linq;
using Dominio.Setores.Enumeradores;
using Contexto.Setores.Objetos;
using Dominio.Comum.Contratos.Dados;
using InfraEstrutura.ActiveMQ;
using Dominio.Setores.Especificacao;
using Dominio.Setores.ObjetoValor.Eventos;

namespace Dominio.Setores.Servicos.Dados
{
	public partial class SetoresConsultaServicoDadosCache : ISetoresConsultaServicoDados
    {
        /// <summary>
        /// Holds the shared sector list under the key from
        /// GerarChaveCache.GetKeySetoresAreasCoordenadas, which is read, added and updated in
        /// several methods below.
        /// </summary>
        private readonly ICache _cache;
        /// <summary>
        /// Inner data service that receives every forwarded call and that Dispose(bool) disposes.
        /// </summary>
        private readonly ISetoresConsultaServicoDados _servico;
        /// <summary>
        /// Used only by CarregarAlarmes, to turn a driver badge into a driver name.
        /// </summary>
        private readonly IComumConsultaServicoDados _servicoComum;

        #region Ctors
        /// <summary>
        /// Receives the inner service, the cache and the common service; none of them is checked
        /// for null here.
        /// </summary>
        public SetoresConsultaServicoDadosCache(ISetoresConsultaServicoDados servico, ICache cache, IComumConsultaServicoDados servicoComum)
        {
            _cache = cache;
            _servico = servico;
            _servicoComum = servicoComum;
            // Registers four maps on the static AutoMapper configuration, and does so again on
            // each construction. The type pairs match the conversions made below by MapearPara and
            // MapearListaPara.
            AutoMapper.Mapper.CreateMap<RastreamentoHistorico, Dominio.Setores.ObjetoValor.Historico>();
            AutoMapper.Mapper.CreateMap<SetorRealizado, RotaCompletaSetor>();
            AutoMapper.Mapper.CreateMap<SetorRealizado, SetorRealizadoMotorista>();
            AutoMapper.Mapper.CreateMap<SetoresColeta, SetorColetaHistorico>();
        }
        #endregion
        
        #region Métodos Públicos
        public IEnumerable<int> CarregarCodigosSetoresPorUsuario(int codigoUsuario) => _servico.CarregarCodigosSetoresPorUsuario(codigoUsuario);
        /// <summary>
        /// Private helper with no access modifier, used by the detail builders to fill Motorista;
        /// it forwards to the same inner call as the public CarregarMotoristasSetor.
        /// </summary>
        string CarregarMotoristaSetor(int codigoVeiculo, string controle) => _servico.CarregarMotoristasSetor(codigoVeiculo, controle);
        public IEnumerable<SetorRota> CarregarSetorPlanejado(int codigoSetor, DateTime data) => _servico.CarregarSetorPlanejado(codigoSetor, data);
        public PeriodoVisita CarregarPeriodoVisita(int codigoSetor) => _servico.CarregarPeriodoVisita(codigoSetor);
        public IEnumerable<SetorRota> CarregarRotasPlanejadas(int codigoSetor, DateTime data) => _servico.CarregarRotasPlanejadas(codigoSetor, data);
        public Veiculo CarregarVeiculoPorCodigo(int codigoVeiculo) => _servico.CarregarVeiculoPorCodigo(codigoVeiculo);
        public IEnumerable<SetorRealizado> CarregarSetorRealizado(int? codigoSetor, DateTime dtExecucao) => _servico.CarregarSetorRealizado(codigoSetor, dtExecucao);
        public IEnumerable<Pacman> CarregarPacmansCumprimento(int codigoSetor, DateTime dtCumprimento) => _servico.CarregarPacmansCumprimento(codigoSetor, dtCumprimento);
        public IEnumerable<SetorCumprimento> CarregarSetoresCumprimento(int codigoSetor, DateTime dtCumprimento) => _servico.CarregarSetoresCumprimento(codigoSetor, dtCumprimento);
        public IEnumerable<Pacman> CarregarPacmansCumprimentoPorSetorCumprimento(int codigoSetorCumprimento) => _servico.CarregarPacmansCumprimentoPorSetorCumprimento(codigoSetorCumprimento);
        public IEnumerable<PacmanQuery> CarregarPacmansSetores(string setores, DateTime data) => _servico.CarregarPacmansSetores(setores, data);
        public IEnumerable<RastreamentoHistorico> CarregarContextosAlarmesGenericos(int codigoVeiculo, DateTime dataInicio, DateTime dataFim) => _servico.CarregarContextosAlarmesGenericos(codigoVeiculo, dataInicio, dataFim);
        public VeiculoATelemetriaMotorista CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme) => _servico.CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(codigoAlarme);
        public IEnumerable<MotoristaTabelaRepositorio> CarregarMotoristaSetorRealizado(string controle, int? codigoVeiculo) => _servico.CarregarMotoristaSetorRealizado(controle, codigoVeiculo);
        public IEnumerable<ApontamentosVeiculo> CarregarApontamentosSetor(int codigo) => _servico.CarregarApontamentosSetor(codigo);
        public ApontamentosVeiculo CarregarUltimaAtividadeSetor(int codigoVeiculo, int codigoSetor, string sessao) => _servico.CarregarUltimaAtividadeSetor(codigoVeiculo, codigoSetor, sessao);
        public StatusSetor CarregarUltimoApontamentoStatus(int codigoVeiculo, string sessao) => _servico.CarregarUltimoApontamentoStatus(codigoVeiculo, sessao);
        public StatusSetor CarregarUltimoApontamentoStatusSetorInexistente(int codigoVeiculo, string sessao) => _servico.CarregarUltimoApontamentoStatusSetorInexistente(codigoVeiculo, sessao);
        public IEnumerable<VeiculoAtualizado> CarregarVeiculosAtualizadosUltimaPosicaoStatus() => _servico.CarregarVeiculosAtualizadosUltimaPosicaoStatus();
        public VeiculoAtualizado CarregarVeiculoAtualizadoUltimaPosicaoStatus(int codigoVeiculo) => _servico.CarregarVeiculoAtualizadoUltimaPosicaoStatus(codigoVeiculo);
        /// <summary>
        /// Returns the cached sector list. When the cache is empty or forceCache is true, it
        /// reloads the list from the inner service, stores it under the shared key and publishes a
        /// cache event.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresAreasECoordenadas(bool forceCache = false)
        {
            IEnumerable<Setor> list = _cache.Carregar<IEnumerable<Setor>>(GerarChaveCache.GetKeySetoresAreasCoordenadas());
            // A cache miss and a forced reload take the same path, so forceCache = true always
            // reaches the inner service and sends an event, even when the list is already cached.
            if (list == null || forceCache)
            {
                // Passes false on to the inner service, so the inner call does not itself receive
                // the forced-reload flag.
                list = _servico.CarregarSetoresAreasECoordenadas(false);
                // Stores whatever the inner service returned, including a null result; the event
                // is still sent in that case.
                _cache.Adicionar(GerarChaveCache.GetKeySetoresAreasCoordenadas(), list);

                // The producer is created for the SetoresFilaEventosCache queue and disposed at
                // the end of the using block, after one message is sent.
                using (Produtor channel = Produtor.CreateInstance(TipoMQ.SetoresFilaEventosCache))
                {
                    // The message is a JSON EventoSetores<string> that carries only the event type
                    // SetoresCoordenadasCache and no payload.
                    string message = new EventoSetores<string>()
                    {
                        Tipo = ETipoEventoSetor.SetoresCoordenadasCache
                    }.ToJson();

                    channel.SendMessage(message);
                }
            }
            // A null list becomes an empty list, so callers never receive null from this method.
            return list ?? new List<Setor>();            
        }

        /// <summary>
        /// Filters the cached list down to one sector code. On a miss it calls
        /// AtualizarCacheCoordenadasSetor, which may reload or patch the cache.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresAreasECoordenadasPorCodigoSetor(int codigoSetor)
        {
            IEnumerable<Setor> list = null;
            // The null-conditional chain yields null when nothing is cached; the Where/ToList
            // yields an empty list when the code is not in the cached list.
            List<Setor> setores = _cache.Carregar<IEnumerable<Setor>>(GerarChaveCache.GetKeySetoresAreasCoordenadas())?.Where(x => x.Codigo == codigoSetor)?.ToList();
            list = setores;

			// Both the null case and the empty case fall through to the refresh below.
			if (list == null || !list.Any())
			{
                Setor setor = AtualizarCacheCoordenadasSetor(codigoSetor);
                // The refresh can return null, so the result may be a one-element list holding
                // null; CarregarSetor filters that out.
                list = new List<Setor> { setor };
            }
            
            return list;
        }

        /// <summary>
        /// Intersects the cached sector list with the sector codes linked to the user. For example,
        /// cached codes {1, 2, 3} and user codes {2, 5} give only sector 2.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresAreasECoordenadasPorUsuario(int codigoUsuario)
        {
            IEnumerable<Setor> list = CarregarSetoresAreasECoordenadas(false);
            // Materialised to a List so that the Contains inside the filter does not re-run the
            // inner query for each sector.
            List<int> codigos = _servico.CarregarCodigosSetoresPorUsuario(codigoUsuario).ToList();

            if (list != null)
                return list.Where(s => codigos.Contains(s.Codigo));

            return new List<Setor>();
        }

        /// <summary>
        /// Builds the vehicle planning detail for one sector and day: realized runs with tracking
        /// history, the sector itself, pacmans with their occurrence notes, and the complete
        /// routes.
        /// </summary>
        public DetalheSetor CarregarPlanejamentoVeiculos(int codigoSetor, DateTime dtCumprimento)
        {
            // The realized sectors are mapped to SetorRealizadoMotorista through the map
            // registered in the constructor.
            IEnumerable<SetorRealizadoMotorista> setorRealizadoMotorista = CarregarSetorRealizado(codigoSetor, dtCumprimento).MapearListaPara<SetorRealizadoMotorista>();
            Setor setor = CarregarSetor(codigoSetor);

            // Pacmans for the given compliance date are preferred; when none exist, the sector's
            // general pacman list from CarregarPacmans is used instead.
            IEnumerable<Pacman> pacmans = _servico.CarregarPacmansCumprimento(codigoSetor, dtCumprimento);
            if (pacmans == null || !pacmans.Any())
                pacmans = _servico.CarregarPacmans(codigoSetor);

            // The occurrence can be null. The ?. chain below then leaves every pacman unchanged.
            Ocorrencia ocorrencia = _servico.CarregarOcorrenciasPacman(codigoSetor, dtCumprimento);            
            pacmans.ToList().ForEach(p => 
            {
                // An occurrence entry applies to a pacman when its CodigoTrecho equals the
                // pacman's Codigo; only the first match is used.
                var j = ocorrencia?.OcorrenciaPacmans?.FirstOrDefault(x => x.CodigoTrecho == p.Codigo);

                if (j != null)
                {
                    // A null CodigoJustificativaTabVertical stays null instead of becoming an
                    // empty string.
                    p.JustificativaTrechoSelecionada = j.CodigoJustificativaTabVertical?.ToString();
                    p.DescricaoJustObservacao = j.DescricaoJustificativa;
                    p.Observacao = j.Observacao;
                }
            });

            foreach (SetorRealizadoMotorista item in setorRealizadoMotorista)
            {
                // Collections are only enriched when the realized item has a vehicle code, because
                // the history query is made per vehicle.
                foreach (SetoresColeta col in item.SetoresColeta)
                {
                    if (item.CodigoVeiculo.HasValue)
                    {
                        // An open start or end is replaced by the current time. For example, a
                        // collection that started at 08:00 and is still running queries history
                        // from 08:00 to now.
                        DateTime dtStart = col.DataHoraInicio ?? DateTime.Now;
                        DateTime dtEnd = col.DataHoraFim ?? DateTime.Now;
                        // History is sorted by DataHoraGMT so that the points follow time order.
                        col.RastreamentoHistorico = CarregarContextosAlarmesGenericos(item.CodigoVeiculo.Value, dtStart, dtEnd).OrderBy(x => x.DataHoraGMT).ToList();
                    }
                }
                // Clears the vehicle's reference to its realized sector for each item before the
                // detail is returned.
                item.Veiculo.SetorRealizado = null;
            }
            // Pacmans are ordered by route code first and then by sequence. For example, route 2
            // seq 1 comes after route 1 seq 5.
            return new DetalheSetor
            {
                Pacmans = pacmans?.OrderBy(x => x.SetorRota.Codigo).ThenBy(x => x.Sequencia).ToList(),
                Setor = setor,
                SetoresRealizado = setorRealizadoMotorista,
                RotasCompletas = CarregarRotaCompleta(codigoSetor, dtCumprimento)
            };
        }

        /// <summary>
        /// Builds the planning detail for a sector and day, limited to realized runs whose vehicle
        /// belongs to codigoEmpresa. A null codigoSetor leaves the sector, the pacmans and the
        /// percentage null, while realized runs are still queried with the null code.
        /// </summary>
        public DetalheSetor CarregarDetalhesPlanejamentoSetor(int? codigoSetor, DateTime data, int codigoEmpresa)
        {
            Setor setor = codigoSetor.HasValue ? CarregarSetor(codigoSetor.Value) : null;
            List<Pacman> pacmans = codigoSetor.HasValue ? CarregarPacmansCumprimento(codigoSetor.Value, data).ToList() : null;
            // The company filter reads x.Veiculo.CodigoEmpresa, so each realized run is expected
            // to carry a Veiculo.
            List<SetorRealizadoMotorista> lstSetorRealizadoMotorista = _servico.CarregarSetorRealizadoPlanejamento(codigoSetor, data)?.Where(x => x.Veiculo.CodigoEmpresa == codigoEmpresa).ToList();
            List<SetorRealizadoMotorista> setoresRealizado = lstSetorRealizadoMotorista;
            SetorPorcentagem porcentagem = codigoSetor.HasValue ? _servico.CarregarPorcentagemSetor(codigoSetor.Value, data) : null;

            // Each realized run gets its tracking history, its trip colour entries and its driver
            // name.
            if (setoresRealizado != null)
            {
                foreach (SetorRealizadoMotorista item in setoresRealizado)
                    AtualizarSetorRealizadoPlanejamentoSetor(item);
            }
            return new DetalheSetor
            {
                Pacmans = pacmans,
                Setor = setor,
                SetoresRealizado = setoresRealizado,
                Porcentagem = porcentagem != null ? Math.Round(porcentagem.Porcentagem, 2) : 0,
                SetorSelecionado = GetSetorSelecionado(codigoSetor, data)
            };
        }

		/// <summary>
		/// Picks the first planned event of the sector and overwrites its Situacao with a combined
		/// state: Ativo if any event is active, otherwise Executado if any is executed, otherwise
		/// Aguardando.
		/// </summary>
		private SetorEvento GetSetorSelecionado(int? codigoSetor, DateTime data)
		{
            SetorEvento setor = null;
            IEnumerable<SetorEvento> setores = codigoSetor.HasValue ? _servico.CarregarSetoresPlanejadoPorCodigo(codigoSetor.Value, data) : null;
			if (setores != null && setores.Any())
			{
                setor = setores.FirstOrDefault();
                TipoSituacaoSetor situacaoSetor = TipoSituacaoSetor.Aguardando;
                // States are compared as text against the Descricao() of each TipoSituacaoSetor
                // value, so Situacao must hold exactly that description.
                bool existeAtivo = setores.Any(x => x.Situacao == TipoSituacaoSetor.Ativo.Descricao());
                bool existeExecutado = setores.Any(x => x.Situacao == TipoSituacaoSetor.Executado.Descricao());

                // Ativo wins over Executado. For example, events [Executado, Ativo] give Ativo,
                // and [Executado, Aguardando] give Executado.
                if (existeAtivo)
                    situacaoSetor = TipoSituacaoSetor.Ativo;
				else if(existeExecutado)
                    situacaoSetor = TipoSituacaoSetor.Executado;

                // The change is made on the returned first event itself, not on a copy.
                setor.Situacao = situacaoSetor.Descricao();
            }

            return setor;
		}

        /// <summary>
        /// Enriches one realized run for the planning detail: it adds history per collection and
        /// one CorViagem per collection, clears the vehicle back-reference and sets the driver
        /// name.
        /// </summary>
        private void AtualizarSetorRealizadoPlanejamentoSetor(SetorRealizadoMotorista item)
        {
            foreach (SetoresColeta col in item.SetoresColeta)
            {
                if (item.CodigoVeiculo.HasValue)
                {
                    DateTime dtStart = col.DataHoraInicio ?? DateTime.Now;
                    DateTime dtEnd = col.DataHoraFim ?? DateTime.Now;
                    col.RastreamentoHistorico = CarregarContextosAlarmesGenericos(item.CodigoVeiculo.Value, dtStart, dtEnd).OrderBy(x => x.DataHoraGMT).ToList();
                }

                // Runs for every collection, even when the vehicle code is missing. It pairs the
                // realized sector code with the collection code, which
                // CarregarPlanejamentoVeiculos does not do.
                item.CoresViagem.Add(new CorViagem
                {
                    CodigoSetor = col.CodigoSetorRealizado,
                    CodigoViagem = col.Codigo
                });
            }
            item.Veiculo.SetorRealizado = null;
            // Reads CodigoVeiculo.Value with no HasValue check, so a run without a vehicle throws
            // InvalidOperationException here.
            string motorista = CarregarMotoristaSetor(item.CodigoVeiculo.Value, item.Controle);
            item.Motorista = motorista;
        }

		/// <summary>
		/// Maps each realized sector of the day to a RotaCompletaSetor, then adds its history,
		/// colour entry and driver name.
		/// </summary>
		public IEnumerable<RotaCompletaSetor> CarregarRotaCompleta(int codigoSetor, DateTime data)
        {
            IEnumerable<RotaCompletaSetor> listaRetorno = CarregarSetorRealizado(codigoSetor, data).MapearListaPara<RotaCompletaSetor>();
            foreach (RotaCompletaSetor item in listaRetorno)
            {
                SetorManual setorManual = item.SetoresManuais.FirstOrDefault();
                // The time window prefers the first manual sector's times, then the run's own
                // times, then now. For example, a manual start of 09:00 overrides a run start of
                // 08:00.
                DateTime dtStart = setorManual?.DataHoraInicio ?? item.DataHoraInicio ?? DateTime.Now;
                DateTime dtEnd = setorManual?.DataHoraFim ?? item.DataHoraFim ?? DateTime.Now;
                // Uses CodigoVeiculo.Value, so every realized run here is expected to have a
                // vehicle.
                List<RastreamentoHistorico> lstHistorico = CarregarContextosAlarmesGenericos(item.CodigoVeiculo.Value, dtStart, dtEnd).ToList();

                // The raw tracking points are mapped to Historico and then sorted by DataHoraGMT.
                item.RastreamentoHistorico = lstHistorico.MapearListaPara<Historico>().OrderBy(x => x.DataHoraGMT);
                item.CorSetorRealizado = new CorViagem { CodigoSetor = item.Codigo };
                item.Veiculo.SetorRealizado = null;
                string motorista = CarregarMotoristaSetor(item.CodigoVeiculo.Value, item.Controle);
                item.Motorista = motorista;
            }

            return listaRetorno;
        }

        /// <summary>
        /// Resolves one sector through the cache-backed lookup, which can reload or patch the cache
        /// on a miss.
        /// </summary>
        public Setor CarregarSetor(int codigoSetor)
        {
            IEnumerable<Setor> setores = CarregarSetoresAreasECoordenadasPorCodigoSetor(codigoSetor);
            // The null check matters because the lookup can return a list holding a single null
            // when the sector cannot be found anywhere.
            Setor setorRetorno = setores.FirstOrDefault(x => x != null && x.Codigo == codigoSetor);

            return setorRetorno != null ? setorRetorno : null;
        }

        /// <summary>
        /// Forwards the paged alarm query, then replaces each non-empty Motorista badge with the
        /// driver's name.
        /// </summary>
        public IEnumerable<AlarmeSetor> CarregarAlarmes(int codigoSetor, DateTime dataExecucao, List<int> codigoVeiculos, List<string> status, int take, int skip)
        {
            IEnumerable<AlarmeSetor> setores = _servico.CarregarAlarmes(codigoSetor, dataExecucao, codigoVeiculos, status, take, skip);

			// The badge lookups run in parallel through PLINQ, so _servicoComum receives
			// concurrent calls. A badge with no matching driver leaves Motorista null.
			setores.Where(va => !string.IsNullOrEmpty(va.Motorista))
				.AsParallel()
                .ForAll(va => { va.Motorista = _servicoComum.CarregarMotoristaPorCracha(va.CodigoEmpresa, va.Motorista)?.Nome;});

            return setores;
        }

        /// <summary>
        /// Builds one HistoricoVeiculo per realized run of the day, holding the history of each
        /// collection and the vehicle type code.
        /// </summary>
        public IEnumerable<HistoricoVeiculo> CarregarPlanejamentoHistoricoSetor(int codigoSetor, DateTime dtCumprimento)
        {
            List<HistoricoVeiculo> historicoPlanejado = new List<HistoricoVeiculo>();
            IEnumerable<SetorRealizadoMotorista> setorRealizadoMotorista = CarregarSetorRealizado(codigoSetor, dtCumprimento).MapearListaPara<SetorRealizadoMotorista>();

            foreach (SetorRealizadoMotorista item in setorRealizadoMotorista)
            {
                List<SetorColetaHistorico> setoresColeta = new List<SetorColetaHistorico>();
                foreach (SetoresColeta col in item.SetoresColeta)
                {
                    setoresColeta.AddRange(AtualizarSetoresColeta(col, item.CodigoVeiculo));
                }
                // Calls CodigoVeiculo.Value and tipoVeic.Codigo without null checks, so each run
                // needs a vehicle that has a type.
                TipoVeiculo tipoVeic = _servico.CarregarTipoVeiculoPorVeiculo(item.CodigoVeiculo.Value);
                historicoPlanejado.Add(new HistoricoVeiculo { CodigoVeiculo = item.CodigoVeiculo.Value, SetorColeta = setoresColeta, CodigoTipoVeiculo = tipoVeic.Codigo });
            }
            return historicoPlanejado;
        }

        /// <summary>
        /// Loads the tracking history of one collection and returns it as a one-element list of
        /// SetorColetaHistorico.
        /// </summary>
        List<SetorColetaHistorico> AtualizarSetoresColeta(SetoresColeta col, int? codigoVeiculo)
        {
            List<SetorColetaHistorico> setorRetorno = new List<SetorColetaHistorico>();
            SetorColetaHistorico setorColetaHistorico;

            // Without a vehicle code, the collection keeps whatever RastreamentoHistorico it
            // already had.
            if (codigoVeiculo.HasValue)
            {
                DateTime dtStart = col.DataHoraInicio ?? DateTime.Now;
                DateTime dtEnd = col.DataHoraFim ?? DateTime.Now;
                col.RastreamentoHistorico = CarregarContextosAlarmesGenericos(codigoVeiculo.Value, dtStart, dtEnd).OrderBy(x => x.DataHoraGMT).ToList();
            }

            setorColetaHistorico = col.MapearPara<SetorColetaHistorico>();
            // The collection's history is mapped separately from the collection itself and
            // assigned to Historico.
            setorColetaHistorico.Historico = col.RastreamentoHistorico.MapearListaPara<Historico>();
            setorRetorno.Add(setorColetaHistorico);

            return setorRetorno;
        }
        #endregion

        #region ISetoresConsultaServicoDados
        public EmpresaConfiguracao CarregarConfiguracaoEmpresa(int codigoEmpresa) => _servico.CarregarConfiguracaoEmpresa(codigoEmpresa);
        public IEnumerable<ContestacaoJustificativa> CarregarJustificativasSetor(int codigoSetor, DateTime dataColeta, int codigoEmpresa) => _servico.CarregarJustificativasSetor(codigoSetor, dataColeta, codigoEmpresa);
        public IEnumerable<ContestacaoPendente> CarregarContestacoesPendentes(int codigoUsuario, List<int> listaOperacoes) => _servico.CarregarContestacoesPendentes(codigoUsuario, listaOperacoes);
        public IEnumerable<CumprimentoSetor> CarregarCumprimentosSetor(int codigoSetor, DateTime data) => _servico.CarregarCumprimentosSetor(codigoSetor, data);
        public IEnumerable<Dominio.Comum.ObjetoValor.JustificativaCache> CarregarJustificativa(int codigoEmpresa) => _servico.CarregarJustificativa(codigoEmpresa);
        public IEnumerable<Dominio.Setores.ObjetoValor.Eventos.SetorEvento> CarregarSetoresPlanejado() => _servico.CarregarSetoresPlanejado();
        public IEnumerable<Dominio.Setores.ObjetoValor.Eventos.SetorEvento> CarregarSetoresPlanejadoPorCodigo(int codigoSetor, DateTime dataExecucao) => _servico.CarregarSetoresPlanejadoPorCodigo(codigoSetor, dataExecucao);
        public IEnumerable<Dominio.Setores.ObjetoValor.Pacman> CarregaOcorrenciasPacmanPorAlarme(int codigoAlarme) => _servico.CarregaOcorrenciasPacmanPorAlarme(codigoAlarme);
        public IEnumerable<Dominio.Setores.ObjetoValor.Pacman> CarregarPacmans(int codigoSetor) => _servico.CarregarPacmans(codigoSetor);
        public IEnumerable<GridSetores> CarregarGridSetoresUsuario(int codigoUsuario, DateTime data) => _servico.CarregarGridSetoresUsuario(codigoUsuario, data);
        public IEnumerable<GridSetoresContestacao> CarregarGridSetoresUsuarioContestacao(int codigoUsuario, DateTime data) => _servico.CarregarGridSetoresUsuarioContestacao(codigoUsuario, data);
        public IEnumerable<HistoricoTrena> CarregarDadosGraficoTrena(int codigoSetorRealizado, int codigoVeiculo, DateTime dataInicio, DateTime? dataFim) => _servico.CarregarDadosGraficoTrena(codigoSetorRealizado, codigoVeiculo, dataInicio, dataFim);
        public IEnumerable<HistoricoTrena> CarregarDadosTrena(int codigoVeiculo, DateTime dataInicio, DateTime dataFim) => _servico.CarregarDadosTrena(codigoVeiculo, dataInicio, dataFim);
        /// <summary>
        /// Unlike its neighbours, this call is not forwarded; it is built locally by
        /// CarregarPlanejamentoHistoricoSetor.
        /// </summary>
        public IEnumerable<HistoricoVeiculo> CarregarHistoricoPorSetor(int codigoSetor, DateTime data) => CarregarPlanejamentoHistoricoSetor(codigoSetor, data);
        public IEnumerable<Justificativas> CarregarJustificativas(System.Web.Http.OData.Query.ODataQueryOptions queryOptions) => _servico.CarregarJustificativas(queryOptions);
        public IEnumerable<Justificativas> CarregarJustificativas(string regraOrigem, int codigoEmpresa, InfraEstrutura.Enumeradores.Vinculacoes vinc) => _servico.CarregarJustificativas(regraOrigem, codigoEmpresa, vinc);
        public IEnumerable<OcorrenciaNavegador> CarregarOcorrenciaNavegadorFoto(int codigoSetorCumprimento, int codigoVeiculo) => _servico.CarregarOcorrenciaNavegadorFoto(codigoSetorCumprimento, codigoVeiculo);
        public IEnumerable<RastreamentoHistorico> CarregarContextosAlarmesGenericos(int codigoVeiculo, DateTime dataHoraAlarme) => _servico.CarregarContextosAlarmesGenericos(codigoVeiculo, dataHoraAlarme);
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoVeiculoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim) => _servico.CarregarHistoricoVeiculoPorData(codigoVeiculo, dataHoraInicio, dataHoraFim);
        public IEnumerable<Setor> CarregarSetorAreasECoordenadas(int codigoSetor) => _servico.CarregarSetorAreasECoordenadas(codigoSetor);
        public IEnumerable<Setor> CarregarSetoresAfetadosPeloReprocessamento(ValidacaoVeiculosColetaReprocessamento validacaoVeiculosColetas) => _servico.CarregarSetoresAfetadosPeloReprocessamento(validacaoVeiculosColetas);
        public IEnumerable<Setor> CarregarSetoresPorCodigoUsuario(int codigoUsuario) => _servico.CarregarSetoresPorCodigoUsuario(codigoUsuario);
        public IEnumerable<SetorPorcentagem> CarregarPorcentagemSetores(DateTime dataColeta) => _servico.CarregarPorcentagemSetores(dataColeta);
        public IEnumerable<SetorUsuario> CarregarSetoresUsuarioCodigo(int codigoUsuario) => _servico.CarregarSetoresUsuarioCodigo(codigoUsuario);
        public IEnumerable<TipoVeiculo> CarregarTiposVeiculos(System.Web.Http.OData.Query.ODataQueryOptions queryOptions) => _servico.CarregarTiposVeiculos(queryOptions);
        public IEnumerable<TiposReferencias> CarregarTiposReferencias(List<int> listaOperacoesCodigos, int codigoEmpresa) => _servico.CarregarTiposReferencias(listaOperacoesCodigos, codigoEmpresa);
        public IEnumerable<UltimoApontamento> CarregarUltimosApontamentos(IEnumerable<UltimoApontamento> setores) => _servico.CarregarUltimosApontamentos(setores);
        public IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmes(System.Web.Http.OData.Query.ODataQueryOptions queryOptions) => _servico.CarregarVeiculosAlarmes(queryOptions);
        public IEnumerable<VeiculoViagemSetor> CarregarVeiculosViagem(int codigoSetor, int codigoEmpresa, int codigoUsuario, DateTime dataExecucao) => _servico.CarregarVeiculosViagem(codigoSetor, codigoEmpresa, codigoUsuario, dataExecucao);
        public IEnumerable<ViaObstruida> CarregarViaObstruida(string codigosSetoresRealizados) => _servico.CarregarViaObstruida(codigosSetoresRealizados);
        public List<ContestacaoOV> CarregarContestacao(int codigoSetor, DateTime data) => _servico.CarregarContestacao(codigoSetor, data);
        public List<SetorRealizadoMotorista> CarregarSetorRealizadoPlanejamento(int? codigoSetor, DateTime data) => _servico.CarregarSetorRealizadoPlanejamento(codigoSetor, data);
        public OperacoesStatusSetores CarregaInformacoesStatus(int codigo) => _servico.CarregaInformacoesStatus(codigo);
        public PacmansRealizado CarregarPacmansNaoCumpridos(int codigoSetorCumprimento, int codigoVeiculo) => _servico.CarregarPacmansNaoCumpridos(codigoSetorCumprimento, codigoVeiculo);
        public QuebraSequenciaPacman CarregarContextoAlarmeQuebraSequenciaPacman(int codigoVeiculo, DateTime dataHoraAlarme, int codigoInconformidadePacman) => _servico.CarregarContextoAlarmeQuebraSequenciaPacman(codigoVeiculo, dataHoraAlarme, codigoInconformidadePacman);
        public Referencias CarregarClientesEReferencias(List<int> listaOperacoes, bool prefeitura, int codigoEmpresa) => _servico.CarregarClientesEReferencias(listaOperacoes, prefeitura, codigoEmpresa);
        public SetorPorcentagem CarregarPorcentagemSetor(int codigoSetor, DateTime dataColeta) => _servico.CarregarPorcentagemSetor(codigoSetor, dataColeta);
        public SetoresDescumpridosAlarmes CarregarSetoresDescumpridosAlarmes(int codigoSetor, DateTime data) => _servico.CarregarSetoresDescumpridosAlarmes(codigoSetor, data);
        public TipoReferenciaForma CarregarTipoReferenciaFormaPorCodigoDoTipo(int codigoTipoReferencia, Enumeradores.TipoReferencia tipoReferencia) => _servico.CarregarTipoReferenciaFormaPorCodigoDoTipo(codigoTipoReferencia, tipoReferencia);
        public TipoVeiculo CarregarTipoVeiculoPorVeiculo(int codigoVeiculo) => _servico.CarregarTipoVeiculoPorVeiculo(codigoVeiculo);
        public string CarregarMotoristasSetor(int codigoVeiculo, string controle) => _servico.CarregarMotoristasSetor(codigoVeiculo, controle);
        #endregion

		#region Dispose
		public void Dispose()
        {
            // Disposes the inner service and then suppresses the finalizer, so the finalizer does
            // not run after an explicit dispose.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // The bulk of the clean-up code is implemented in Dispose(bool)
        protected virtual void Dispose(bool disposing)
        {
            // The inner service is disposed only from Dispose(), not when the finalizer calls with
            // false.
            if (disposing && _servico != null)
                _servico.Dispose();
        }

        /// <summary>
        /// Destrutor
        /// </summary>
        ~SetoresConsultaServicoDadosCache()
        {
            // Passes false so the finalizer does not touch the inner service.
            Dispose(false);
        }

		#endregion

		public Ocorrencia CarregarOcorrenciasPacman(int codigoSetor, DateTime data) => _servico.CarregarOcorrenciasPacman(codigoSetor, data);

		/// <summary>
		/// Refreshes one sector in the cached list. If nothing is cached, it loads and stores the
		/// whole list and returns the match. Otherwise it fetches just that sector and merges it
		/// into the list. It returns null when the sector cannot be found.
		/// </summary>
		public Setor AtualizarCacheCoordenadasSetor(int codigoSetor)
        {
            IEnumerable<Setor> cache = _cache.Carregar<IEnumerable<Setor>>(GerarChaveCache.GetKeySetoresAreasCoordenadas());
            // An empty cached list is treated like a missing one. This path sends no queue event,
            // unlike CarregarSetoresAreasECoordenadas.
            if (cache == null || !cache.Any())
            {
                cache = _servico.CarregarSetoresAreasECoordenadas(false);
                _cache.Adicionar(GerarChaveCache.GetKeySetoresAreasCoordenadas(), cache);

                // Can return null when the freshly loaded list lacks the code; the list is still
                // stored in the cache.
                return cache.FirstOrDefault(x => x.Codigo == codigoSetor);
            }
			else
			{
                // Only the first sector returned for the code is used.
                Setor setor = _servico.CarregarSetoresAreasECoordenadasPorCodigoSetor(codigoSetor)?.FirstOrDefault();
                if(setor != null)
				{
                    Setor setorExiste = cache.FirstOrDefault(x => x.Codigo == codigoSetor);
					if(setorExiste != null)
					{
                        // For a sector already in the list, only Areas is replaced; the other
                        // properties of the cached entry stay as they were.
                        setorExiste.Areas = setor.Areas;
					}
					else
                        cache = cache.Concat(new List<Setor> { setor }).ToList();

                    // Uses Atualizar rather than Adicionar, because the key already holds a list
                    // on this path.
                    _cache.Atualizar(GerarChaveCache.GetKeySetoresAreasCoordenadas(), cache);
					return setor;
                }
            }

			// Reached only when the cache held sectors and the inner service returned no sector
			// for the code; the cache is left unchanged.
			return null;
        }
    }
}
