/*
 * Keeps an in-memory grid of sector rows (SetorEvento) per sector code and weekday, plus sector
 * areas and vehicle last positions, in ICache, and reads anything it lacks through the generic
 * client by route name. CarregarSetoresPlanejado fills the per-sector, per-weekday lists.
 * AdicionarSetor, AtualizarSetor, RemoverSetor, AlterarCumprimentoPacman and the vehicle event
 * methods then change the loaded rows and vehicle records in place, without writing them back with
 * Atualizar. CarregarSetoresUsuario reads today's lists, adds percentages, alarms, vehicle data
 * and activity colours, and maps them to GridSetores for display. Rows for vehicles with no
 * planned sector live under sector code 0. Queries that keep nothing in cache are forwarded
 * unchanged to _servico.
 */
using Aplicacao.Geral;
using Contexto.Setores.Tipos;
using Dominio.Comum.Alarmes.Contrato.Aplicacao;
using Dominio.Setores.Contratos.Aplicacao;
using Dominio.Setores.ObjetoValor;
using Dominio.Setores.ObjetoValor.Eventos;
using InfraEstrutura;
using InfraEstrutura.Enumeradores;
using InfraEstrutura.Geral;
using InfraEstrutura.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Contexto.Setores.Entidades;
using ContestacaoOV = Dominio.Setores.ObjetoValor.ContestacaoOV;
using Dominio.Setores.Especificacao;
using Dominio.Comum.ObjetoValor;
using Dominio.Setores.Enumeradores;
using SetorRota = Contexto.Setores.Entidades.SetorRota;
using Setor = Contexto.Setores.Entidades.Setor;
using InfraEstrutura.IO.Geral;
using Posicao = InfraEstrutura.Util.Posicao;

namespace Dominio.Setores.Servicos.Aplicacao
{
    public sealed class SetoresConsultaServicoCache : ISetoresConsultaServico, IDisposable
    {
        #region Atributos

        /// <summary>
        /// Holds several kinds of entries: lists of SetorEvento under a sector code and weekday
        /// key, the full planned list under a single key, one Setor with its areas per sector code,
        /// and vehicle last-position records per vehicle and as one list.
        /// </summary>
        private readonly ICache _cache;
        /// <summary>
        /// Every remote read and post goes through this client with a route name and string
        /// parameters. Callers treat a null result as "nothing found".
        /// </summary>
        private readonly IClienteGenerico _cliente;
        /// <summary>
        /// Set only by the four-argument constructor. The pass-through queries near the end of the
        /// class call it.
        /// </summary>
        private readonly ISetoresConsultaServico _servico;
        /// <summary>
        /// Supplies pending alarm counts per vehicle code, which CarregarSetoresUsuario and
        /// CarregarGridSetores copy onto grid rows.
        /// </summary>
        private readonly IAlarmesConsultaServico _comumServico;

        /// <summary>
        /// Colour written into AtividadeCor whenever no status is known for a row, and when
        /// RemoverSetor clears a row's activity.
        /// </summary>
        private int CorBranca
        {
            get { return 16777215; }
        }

        #endregion

        #region Construtores

        public SetoresConsultaServicoCache(ICache cache, IClienteGenerico cliente,
            IAlarmesConsultaServico comumServico)
        {
            _cache = cache;
            _cliente = cliente;
            _comumServico = comumServico;
            // Registers the SetorEvento to GridSetores mapping each time an instance is built.
            // CarregarSetoresPlanejados converts cached SetorEvento rows to GridSetores.
            AutoMapper.Mapper.CreateMap<SetorEvento, GridSetores>();
        }

        /// <summary>
        /// As consultas que não guardam nada em cache vão ao serviço de aplicação que criou este cache.
        /// </summary>
        public SetoresConsultaServicoCache(ICache cache, IClienteGenerico cliente, IAlarmesConsultaServico comumServico, ISetoresConsultaServico servico) : this(cache, cliente, comumServico)
        {
            // Runs after the three-argument constructor, so the cache, client, alarm service and
            // mapping are already set.
            _servico = servico;
        }

        #endregion

        #region ISetoresConsultaServico

        /// <summary>
        /// Handles a batch of sector events, one at a time. Each event first gets its latest status
        /// from the remote side. Then the cached list for its key is loaded and one of three paths
        /// is chosen: update the existing rows, add a planned-sector row, or add a row for a
        /// vehicle without a sector. An event that fits none of the three paths is ignored.
        /// </summary>
        public void AdicionarSetor(IList<TSetor> setoresEvento)
        {
            List<SetorEvento> setorCache;
            foreach (var setorEvento in setoresEvento)
            {
                #region Carrega Status Setor
                // A positive sector code asks for the status of a planned sector. Zero or a
                // negative code uses the route for vehicles running outside any sector.
                var statusSetor = setorEvento.Codigo > 0 ? CarregarUltimoApontamento(setorEvento.Veiculo.Codigo, setorEvento.Controle) :
                    CarregarUltimoApontamentoSetorInexistente(setorEvento.Veiculo.Codigo, setorEvento.Controle);
                #endregion
                // The key weekday comes from DataExecucao when the code is non-zero. When the code
                // is zero it comes from today's date, because such events carry no planned
                // execution date.
                setorCache = _cache.Carregar<List<SetorEvento>>(GerarChaveCache.ChaveSetoresGridCacheCodigo(setorEvento.Codigo, setorEvento.Codigo != 0 ? setorEvento.DataExecucao.DayOfWeek : DateTime.Now.DayOfWeek));
                // Rows are updated in place only when the list has items, none of them is
                // NaoRoteirizado, and the code is non-zero. A single NaoRoteirizado row in the
                // list sends every later event for that key to the add paths instead.
                if (setorCache != null && setorCache.Count > 0 && !setorCache.Any(x => x.StatusAbertura == (int)TipoStatusAbertura.NaoRoteirizado) && setorEvento.Codigo != 0)
                {
                    AtualizarSetorCache(setorCache, setorEvento, statusSetor);
                }
                else if (setorEvento.Codigo > 0 && setorEvento.DataExecucao > DateTime.Now.Date.AddDays(-1))
                {
                    // The cutoff is yesterday at 00:00, compared with ">". For example, if it is
                    // now 14:00 on day 10, then an event dated 08:00 on day 9 passes and one dated
                    // 00:00 on day 9 does not.
                    AdicionaSetorCache(setorEvento, statusSetor, setorCache);
                }
                else if (setorEvento.Codigo <= 0 && (statusSetor != null ? statusSetor.DataHora : setorEvento.Veiculo.DataHora) > DateTime.Now.Date.AddDays(-1))
                {
                    // For sectorless events the time checked is the status time when a status
                    // exists, otherwise the vehicle's own DataHora, against the same cutoff of
                    // yesterday at 00:00.
                    AdicionaSetorInexistenteCache(setorEvento, statusSetor, setorCache);
                }
            }
        }

        /// <summary>
        /// Adds or refreshes a row for a vehicle working outside any planned sector. The incoming
        /// event itself is changed first: its DataExecucao and CodigoEmpresa are set before any row
        /// is matched or copied from it.
        /// </summary>
        private void AdicionaSetorInexistenteCache(TSetor setor, StatusSetor statusSetor, List<SetorEvento> setorCache)
        {
            // Prefers the status timestamp and falls back to the vehicle timestamp. The
            // constructor copy below and the percentage lookup both use this value.
            setor.DataExecucao = statusSetor != null && statusSetor.DataHora.HasValue ? statusSetor.DataHora.Value : setor.Veiculo.DataHora;
            // Costs one remote call per event. A vehicle code of zero or less gives company 0.
            // CarregarSetoresPlanejados filters code-0 rows by CodigoEmpresa, so this value
            // decides which users see the row.
            setor.CodigoEmpresa = setor.Veiculo.Codigo > 0 ? CarregarVeiculoPorCodigo(setor.Veiculo.Codigo).CodigoEmpresa : 0;
            // Sectorless rows are matched by session (Controle) and vehicle identifier only, since
            // they have no sector code to match on.
            var setorEncontrado = setorCache?.FirstOrDefault(x => x.Controle == setor.Controle && x.Veiculo == setor.Veiculo.Identificador);
            if (setorEncontrado != null)
            {
                setorEncontrado.CodigoAtividade = statusSetor?.StatusSetores.Codigo ?? 0;
                setorEncontrado.AtividadeCor = statusSetor != null ? statusSetor.StatusSetores.Cor : CorBranca;
                setorEncontrado.Atividade = statusSetor != null ? statusSetor.StatusSetores.Descricao : string.Empty;
                setorEncontrado.Motorista = CarregarMotoristasSetor(setor.Veiculo.Codigo, setor.Controle);
                setorEncontrado.DataExecucao = statusSetor != null ? statusSetor.DataHora : setor.Veiculo.DataHora;
                setorEncontrado.Situacao = TipoSituacaoSetor.Inexistente.Descricao();
                setorEncontrado.Latitude = setor.Veiculo?.LatitudeComoInteiro ?? 0;
                setorEncontrado.Longitude = setor.Veiculo?.LongitudeComoInteiro ?? 0;
                setorEncontrado.CodigoTipoVeiculo = setor.Veiculo?.CodigoTipo ?? 0;
                // Keeps an operation that the row already has. The status operation is used only
                // when the row has none.
                if (setorEncontrado.CodigoOperacao == 0)
                    setorEncontrado.CodigoOperacao = statusSetor?.StatusSetores.CodigoOperacao ?? 0;
            }
            else
            {
                // Fills the operation on the incoming event before it is copied, so the new row
                // and the event agree on CodigoOperacao.
                if (setor.CodigoOperacao == 0)
                    setor.CodigoOperacao = statusSetor?.StatusSetores.CodigoOperacao ?? 0;
                var setorNaoEncontrado = new SetorEvento(setor)
                {
                    AtividadeCor = statusSetor != null ? statusSetor.StatusSetores.Cor : CorBranca,
                    Atividade = statusSetor != null ? statusSetor.StatusSetores.Descricao : string.Empty,
                    CodigoAtividade = statusSetor?.StatusSetores.Codigo ?? 0,
                    Situacao = TipoSituacaoSetor.Inexistente.Descricao(),
                    MacroSetor = TipoSituacaoSetor.Inexistente.Descricao(),
                    Setor = TipoSituacaoSetor.Inexistente.Descricao(),
                    Motorista = CarregarMotoristasSetor(setor.Veiculo.Codigo, setor.Controle),
                    DataInicioAtividade = statusSetor != null ? statusSetor.DataHora : setor.Veiculo.DataHora,
                    Agenda = string.Empty,
                    DataExecucao = statusSetor != null ? statusSetor.DataHora : setor.Veiculo.DataHora,
                    Porcentagem = CarregarPorcentagemPorSetor(setor.Codigo, setor.DataExecucao) ?? 0,
                    StatusAbertura = (int)TipoStatusAbertura.Inexistente,
                    CodigoOperacao = setor.CodigoOperacao,
                    Latitude = setor.Veiculo?.LatitudeComoInteiro ?? 0,
                    Longitude = setor.Veiculo?.LongitudeComoInteiro ?? 0,
                    CodigoTipoVeiculo = setor.Veiculo?.CodigoTipo ?? 0
                };
                // A non-empty loaded list is extended in place. Otherwise a new one-item list is
                // stored under sector code 0 and today's weekday, which is where
                // CarregarSetorCodigoCache(0) reads sectorless rows.
                if (setorCache != null && setorCache.Any())
                    setorCache.Add(setorNaoEncontrado);
                else
                    _cache.Adicionar(GerarChaveCache.ChaveSetoresGridCacheCodigo(0, DateTime.Now.DayOfWeek), new List<SetorEvento> { setorNaoEncontrado });
            }
        }

        /// <summary>
        /// Handles a planned sector whose cached list is missing, empty, or contains a
        /// NaoRoteirizado row. The vehicle position is tested against the sector areas, and the
        /// visit period is fetched so a new row can show its agenda.
        /// </summary>
        private void AdicionaSetorCache(TSetor setor, StatusSetor statusSetor, List<SetorEvento> setorCache)
        {
            var dentro = VerificaDentroSetor(setor.Codigo, setor.Veiculo.Latitude, setor.Veiculo.Longitude);

            // Asks for the visit period by sector code. A null reply leaves the Agenda of a new
            // row empty.
            var periodoVisita = _cliente.GetObject<PeriodoVisita>("Setores/Consulta/CarregarPeriodoVisita", new Dictionary<string, string> { { "codigoSetor", setor.Codigo.ToString() } });

            // Planned rows are matched on sector code, session and vehicle identifier together.
            var setorEncontrado = setorCache?.FirstOrDefault(x => x.CodigoSetor == setor.Codigo && x.Controle == setor.Controle && x.Veiculo == setor.Veiculo.Identificador);
            if (setorEncontrado != null)
            {
                // Copies the cached opening status back onto the incoming event, so the caller's
                // event reflects the row it matched.
                setor.StatusAbertura = setorEncontrado.StatusAbertura;
                setorEncontrado.CodigoAtividade = statusSetor?.StatusSetores.Codigo ?? 0; 
                // The colour depends on whether the vehicle is inside the sector; see GetAtividade
                // for the order in which the colours are chosen.
                setorEncontrado.AtividadeCor = statusSetor != null ? GetAtividade(statusSetor, dentro) : CorBranca;
                setorEncontrado.Atividade = statusSetor != null ? statusSetor.StatusSetores.Descricao : string.Empty;
                setorEncontrado.DataExecucao = setor.DataExecucao;
                setorEncontrado.Latitude = setor.Veiculo?.LatitudeComoInteiro ?? 0;
                setorEncontrado.Longitude = setor.Veiculo?.LongitudeComoInteiro ?? 0;
                setorEncontrado.CodigoTipoVeiculo = setor.Veiculo?.CodigoTipo ?? 0;
            }
            else
            {
                // A new row here is marked ForaDaAgenda and NaoRoteirizado. Once it is in the
                // list, AdicionarSetor no longer takes the in-place update path for this key.
                var setorNaoRoteirizado = new SetorEvento(setor)
                {
                    AtividadeCor = statusSetor != null ? GetAtividade(statusSetor, dentro) : CorBranca,
                    Atividade = statusSetor != null ? statusSetor.StatusSetores.Descricao : string.Empty,
                    CodigoAtividade = statusSetor?.StatusSetores.Codigo ?? 0,
                    Situacao = TipoSituacaoSetor.ForaDaAgenda.Descricao(),
                    Motorista = CarregarMotoristasSetor(setor.Veiculo.Codigo, setor.Controle),
                    Agenda = periodoVisita != null ? periodoVisita.Descricao : string.Empty,
                    Porcentagem = CarregarPorcentagemPorSetor(setor.Codigo, setor.DataExecucao) ?? 0,
                    StatusAbertura = (int)TipoStatusAbertura.NaoRoteirizado,
                    Latitude = setor.Veiculo?.LatitudeComoInteiro ?? 0,
                    Longitude = setor.Veiculo?.LongitudeComoInteiro ?? 0,
                    CodigoTipo = setor.Veiculo?.CodigoTipo ?? 0
                };

                // The event is marked NaoRoteirizado as well, so the caller sees the same opening
                // status as the new row.
                setor.StatusAbertura = (int)TipoStatusAbertura.NaoRoteirizado;

                // An existing non-empty list is extended. Otherwise a one-item list is stored
                // under the event's sector code and the weekday of its DataExecucao.
                if (setorCache != null && setorCache.Any())
                    setorCache.Add(setorNaoRoteirizado);
                else
                    _cache.Adicionar(GerarChaveCache.ChaveSetoresGridCacheCodigo(setor.Codigo, setor.DataExecucao.DayOfWeek), new List<SetorEvento> { setorNaoRoteirizado });
            }
        }

        /// <summary>
        /// Refreshes every cached row for this vehicle and session. When there are none, it fills
        /// placeholder rows or, for today's events, adds a new row.
        /// </summary>
        private void AtualizarSetorCache(List<SetorEvento> setoresCache, TSetor setorEvento, StatusSetor statusSetor)
        {
            // This is a deferred query, run once by ForAll and again by Any below. The loop only
            // sets Controle to the value it was matched on, so both runs see the same rows.
            var setoresEncontrados = setoresCache.Where(x => x.CodigoVeiculo == setorEvento.Veiculo.Codigo && x.Controle.Equals(setorEvento.Controle));
            // Rows are updated in parallel, and each row makes its own remote calls for drivers
            // and percentage.
            setoresEncontrados.AsParallel().ForAll(setorEncontrado =>
            {
                AtualizarCorSetor(setorEncontrado, setorEvento.Veiculo, statusSetor);
                setorEncontrado.Controle = setorEvento.Controle;
                setorEncontrado.AtualizaSituacao(setorEvento.StatusAbertura, setorEvento.Controle);
                setorEncontrado.Motorista = CarregarMotoristasSetor(setorEvento.Veiculo.Codigo, setorEvento.Controle);
                setorEncontrado.DataInicioAtividade = setorEvento.DataHoraAtivacao;
                // Keeps the row's current percentage when the remote side has no record for the
                // sector and date.
                setorEncontrado.Porcentagem = CarregarPorcentagemPorSetor(setorEncontrado.CodigoSetor.GetValueOrDefault(), setorEncontrado.DataExecucao.Value) ?? setorEncontrado.Porcentagem;
                setorEncontrado.Latitude = setorEvento.Veiculo?.LatitudeComoInteiro ?? 0;
                setorEncontrado.Longitude = setorEvento.Veiculo?.LongitudeComoInteiro ?? 0;
                setorEncontrado.CodigoTipoVeiculo = setorEvento.Veiculo?.CodigoTipo ?? 0;
            });

            if (!setoresEncontrados.Any())
            {
                // Placeholder rows have an empty session and vehicle code 0, which stands for a
                // planned slot not yet taken by any vehicle.
                var setorNaoEncontrado = setoresCache.Where(x => string.IsNullOrEmpty(x.Controle) && x.CodigoVeiculo == 0).ToList();
                setorNaoEncontrado.AsParallel().ForAll(setorEncontrado =>
                {
                    // The first row of the list serves as the template that supplies Turno and
                    // Agenda.
                    AtualizaSetorNaoIniciado(setoresCache.FirstOrDefault(), setorEncontrado, setorEvento, statusSetor);
                });

                // A new row is created only when there is no placeholder and the event's execution
                // date is today. An event from yesterday with no match changes nothing.
                if (!setorNaoEncontrado.Any() && setorEvento.DataExecucao.Date == DateTime.Now.Date)
                {
                    AdicionaSetorNaoEncontrado(setorEvento, statusSetor, setoresCache);
                }
            }
        }

        /// <summary>
        /// Builds a row for a vehicle and session not yet in a planned list. It is reached only
        /// from AtualizarSetorCache, which is called only with a non-empty list, so FirstOrDefault
        /// below returns a row.
        /// </summary>
        private void AdicionaSetorNaoEncontrado(TSetor setorEvento, StatusSetor statusSetor, List<SetorEvento> setoresCache)
        {
            // Same inside/outside test as the other add paths, using the event's sector code and
            // the vehicle's current coordinates.
            var dentro = VerificaDentroSetor(setorEvento.Codigo, setorEvento.Veiculo.Latitude, setorEvento.Veiculo.Longitude);

            var setorNaoEncontrado = new SetorEvento(setorEvento)
            {
                AtividadeCor = statusSetor != null ? GetAtividade(statusSetor, dentro) : CorBranca,
                Atividade = statusSetor != null ? statusSetor.StatusSetores.Descricao : string.Empty,
                CodigoAtividade = statusSetor?.StatusSetores.Codigo ?? 0,
                Motorista = CarregarMotoristasSetor(setorEvento.Veiculo.Codigo, setorEvento.Controle),
                Turno = string.IsNullOrEmpty(setorEvento.Turno) ? setoresCache.FirstOrDefault().Turno : setorEvento.Turno,
                Porcentagem = CarregarPorcentagemPorSetor(setorEvento.Codigo, setorEvento.DataExecucao) ?? 0,
                Agenda = setoresCache.FirstOrDefault().Agenda,
                Latitude = setorEvento.Veiculo?.LatitudeComoInteiro ?? 0,
                Longitude = setorEvento.Veiculo?.LongitudeComoInteiro ?? 0,
                CodigoTipoVeiculo = setorEvento.Veiculo?.CodigoTipo ?? 0
            };

            setoresCache.Add(setorNaoEncontrado);
        }

        /// <summary>
        /// Turns a placeholder row into this vehicle's row. After CodigoVeiculo and Controle are
        /// set, the row no longer matches the placeholder filter, and later events from the same
        /// vehicle and session find it through the vehicle and session match.
        /// </summary>
        private void AtualizaSetorNaoIniciado(SetorEvento setorCache, SetorEvento setorEncontrado, TSetor setorEvento, StatusSetor statusSetor)
        {
            AtualizarCorSetor(setorEncontrado, setorEvento.Veiculo, statusSetor);
            setorEncontrado.CodigoSetor = setorEvento.Codigo;

            setorEncontrado.Placa = setorEvento.Veiculo.Placa;
            setorEncontrado.Veiculo = setorEvento.Veiculo.Identificador;
            setorEncontrado.Latitude = setorEvento.Veiculo.LatitudeComoInteiro;
            setorEncontrado.Longitude = setorEvento.Veiculo.LongitudeComoInteiro;
            setorEncontrado.CodigoTipo = setorEvento.Veiculo.CodigoTipo;
            setorEncontrado.CodigoVeiculo = setorEvento.Veiculo.Codigo;
            setorEncontrado.CodigoOperacao = setorEvento.CodigoOperacao;
            setorEncontrado.Operacao = setorEvento.Operacao;
            // Turno falls back to the template row when the event has none. Agenda, set below, is
            // always taken from the template row.
            setorEncontrado.Turno = string.IsNullOrEmpty(setorEvento.Turno) ? setorCache.Turno : setorEvento.Turno;
            setorEncontrado.Controle = setorEvento.Controle;
            setorEncontrado.AtualizaSituacao(setorEvento.StatusAbertura, setorEvento.Controle);
            setorEncontrado.MacroSetor = setorEvento.MacroSetor;
            setorEncontrado.Setor = setorEvento.Descricao;
            setorEncontrado.Tipo = setorEvento.Tipo;
            // CodigoTipo was already set from the vehicle type above. This later write from
            // setorEvento.CodigoTipo is the value that remains.
            setorEncontrado.CodigoTipo = setorEvento.CodigoTipo;
            setorEncontrado.Motorista = CarregarMotoristasSetor(setorEvento.Veiculo.Codigo, setorEvento.Controle);
            setorEncontrado.DataInicioAtividade = setorEvento.DataHoraAtivacao;
            setorEncontrado.Agenda = setorCache.Agenda;
            setorEncontrado.DataExecucao = setorEvento.DataExecucao;
            // A null percentage from the remote side keeps the value the placeholder already had.
            setorEncontrado.Porcentagem = CarregarPorcentagemPorSetor(setorEncontrado.CodigoSetor.GetValueOrDefault(), setorEncontrado.DataExecucao.Value) ?? setorEncontrado.Porcentagem;
        }

        /// <summary>
        /// Sets colour, description and code of the activity only for a status with a positive code
        /// and NotificaStatus "T". In any other case the row's activity fields are left as they
        /// are.
        /// </summary>
        private void AtualizarCorSetor(SetorEvento setor, TVeiculo veiculo, StatusSetor statusSetor)
        {
            if (statusSetor != null &&
                statusSetor.StatusSetores != null &&
                statusSetor.StatusSetores.Codigo > 0 &&
                statusSetor.StatusSetores.NotificaStatus.Equals("T"))
            {
                // A null sector code becomes 0 for the area lookup.
                bool dentro = VerificaDentroSetor(setor.CodigoSetor.GetValueOrDefault(), veiculo.Latitude, veiculo.Longitude);

                // Outside the sector with VerificaPeriodicoFora "T" takes CorPeriodicoFora. Inside
                // with VerificaPeriodicoDentro "T" takes CorPeriodicoDentro. Anything else takes
                // Cor. For example, inside the sector with only VerificaPeriodicoFora "T" gives
                // Cor.
                if (statusSetor.StatusSetores.VerificaPeriodicoFora.Equals("T") && !dentro)
                {
                    setor.AtividadeCor = statusSetor.StatusSetores.CorPeriodicoFora;
                }
                else if (statusSetor.StatusSetores.VerificaPeriodicoDentro.Equals("T") && dentro)
                {
                    setor.AtividadeCor = statusSetor.StatusSetores.CorPeriodicoDentro;
                }
                else
                {
                    setor.AtividadeCor = statusSetor.StatusSetores.Cor;
                }

                setor.Atividade = statusSetor.StatusSetores.Descricao;
                setor.CodigoAtividade = statusSetor.StatusSetores.Codigo;
            }
        }

        /// <summary>
        /// Reports whether a point lies in a sector's areas. Areas come from the cache or, on a
        /// miss, from the full remote load.
        /// </summary>
        private bool VerificaDentroSetor(int codigoSetor, double latitude, double longitude)
        {
            var setor = CarregarAreasECoordenadas(codigoSetor);

            if (setor?.Areas != null)
            {
                // Areas without coordinates are dropped. Each remaining area becomes a polygon of
                // float positions, and the point is also narrowed to float before
                // IsPointInListPolygonFloat is called.
                return IdentificaPontoForma.IsPointInListPolygonFloat(setor?.Areas
                    .Where(x => x.Coordenadas != null && x.Coordenadas.Any())
                    .Select(a => a.Coordenadas
                        .Select(c => new PosicaoFloat((float)c.Latitude, (float)c.Longitude)).ToList()).ToList(), new PosicaoFloat((float)latitude, (float)longitude));
            }
            else
                Logger.Info("Não encontrada área do setor, por padrão, apresenta como fora do setor");
            // A missing sector or missing areas gives false, so colour rules then treat the
            // vehicle as outside.
            return false;
        }

        /// <summary>
        /// Returns the same colour as the three-way choice in AtualizarCorSetor. Callers check
        /// statusSetor for null, but NotificaStatus and the status code are not checked here.
        /// </summary>
        private int? GetAtividade(StatusSetor statusSetor, bool dentro)
        {
            return statusSetor.StatusSetores.VerificaPeriodicoFora.Equals("T") && !dentro ?
                statusSetor.StatusSetores.CorPeriodicoFora : GetAtividadeDentro(statusSetor, dentro);
        }

        /// <summary>
        /// Second step of GetAtividade: CorPeriodicoDentro when inside and VerificaPeriodicoDentro
        /// is "T", otherwise the plain Cor.
        /// </summary>
        private int? GetAtividadeDentro(StatusSetor statusSetor, bool dentro)
        {
            return statusSetor.StatusSetores.VerificaPeriodicoDentro.Equals("T") && dentro ?
                statusSetor.StatusSetores.CorPeriodicoDentro : statusSetor.StatusSetores.Cor;
        }

        /// <summary>
        /// Applies status changes carried by events to rows that are already cached. Events whose
        /// sector and weekday have no cached list, or an empty one, are skipped.
        /// </summary>
        public void AtualizarSetor(IList<TSetor> setoresEvento)
        {
            List<SetorEvento> setoresCache;
            foreach (var setorEvento in setoresEvento)
            {
                setoresCache = _cache.Carregar<List<SetorEvento>>(GerarChaveCache.ChaveSetoresGridCacheCodigo(setorEvento.Codigo, setorEvento.DataExecucao.DayOfWeek));
                if (setoresCache != null && setoresCache.Count > 0)
                {
                    int count = 0;
                    var statusSetor = new StatusSetor(setorEvento);

                    // A status code on the event itself is enriched with the full status details
                    // by code. Without one, the latest status is read from the remote side, as in
                    // AdicionarSetor.
                    if (statusSetor != null && statusSetor.StatusSetores != null && statusSetor.StatusSetores.Codigo != 0)
                    {
                        var status = CarregaInformacoesStatus(statusSetor.StatusSetores.Codigo);
                        statusSetor.AtualizaStatus(status);
                    }
                    else
                    {
                        statusSetor = setorEvento.Codigo > 0 ? CarregarUltimoApontamento(setorEvento.Veiculo.Codigo, setorEvento.Controle) :
                                                               CarregarUltimoApontamentoSetorInexistente(setorEvento.Veiculo.Codigo, setorEvento.Controle);
                    }
                    // Matches rows by vehicle code and session, the same rule as
                    // AtualizarSetorCache, and updates them in parallel.
                    setoresCache.Where(x => x.CodigoVeiculo == setorEvento.Veiculo.Codigo && x.Controle.Equals(setorEvento.Controle)).
                      AsParallel().
                      ForAll(setorEncontrado =>
                      {
                          AtualizarCorSetor(setorEncontrado, setorEvento.Veiculo, statusSetor);

                          // The event takes the row's own opening status, so AtualizaSituacao
                          // recomputes the situation from what the row already had, not from the
                          // event.
                          setorEvento.StatusAbertura = setorEncontrado.StatusAbertura;
                          setorEncontrado.Controle = setorEvento.Controle;
                          setorEncontrado.AtualizaSituacao(setorEvento.StatusAbertura, setorEvento.Controle);
                          setorEncontrado.Motorista = CarregarMotoristasSetor(setorEvento.Veiculo.Codigo, setorEvento.Controle);
                          setorEncontrado.Porcentagem = CarregarPorcentagemPorSetor(setorEncontrado.CodigoSetor.GetValueOrDefault(), setorEncontrado.DataExecucao.Value) ?? setorEncontrado.Porcentagem;
                          count++;
                      });

                    // With no matching row, a new one is added only for events dated today. Turno
                    // and Agenda come from the first cached row, and the list is known to be
                    // non-empty here.
                    if (count == 0 && setorEvento.DataExecucao.Date == DateTime.Now.Date)
                    {
                        var dentro = VerificaDentroSetor(setorEvento.Codigo, setorEvento.Veiculo.Latitude, setorEvento.Veiculo.Longitude);
                        setoresCache.Add(new SetorEvento(setorEvento)
                        {
                            AtividadeCor = statusSetor != null ? GetAtividade(statusSetor, dentro) : CorBranca,
                            Atividade = statusSetor != null ? statusSetor.StatusSetores.Descricao : string.Empty,
                            CodigoAtividade = statusSetor?.StatusSetores.Codigo ?? 0,
                            Turno = string.IsNullOrEmpty(setorEvento.Turno) ? setoresCache.FirstOrDefault().Turno : setorEvento.Turno,
                            Motorista = CarregarMotoristasSetor(setorEvento.Veiculo.Codigo, setorEvento.Controle),
                            Agenda = setoresCache.FirstOrDefault().Agenda,
                            Porcentagem = CarregarPorcentagemPorSetor(setorEvento.Codigo, setorEvento.DataExecucao) ?? 0,
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Reads a status definition by code, including its colours and flags.
        /// </summary>
        private OperacoesStatusSetores CarregaInformacoesStatus(int codigo)
        {
            var dados = new Dictionary<string, string>
                {
                    {"codigo", codigo.ToString()},
                };

            // Returns whatever the client gives, which may be null. AtualizaStatus receives it
            // unchanged.
            return _cliente.GetObject<OperacoesStatusSetores>("Setores/Consulta/CarregaInformacoesStatus", dados);
        }

        /// <summary>
        /// Works on the full planned list under the single grid key, not on the per-day lists. It
        /// does nothing when that list is not cached.
        /// </summary>
        public void AtualizarUltimoValorTrena(TVeiculoUltimaTrena veiculosTrenas)
        {
            var setorCache = _cache.Carregar<List<SetorEvento>>(GerarChaveCache.ChaveSetoresGridCache());
            if (setorCache == null) return;
            setorCache.Where(x => x.CodigoVeiculo == veiculosTrenas.CodigoVeiculo).AsParallel().ForAll(setorEncontrado =>
            {
                // Every row for the vehicle gets the same occupancy value.
                setorEncontrado.ValorOcupacao = veiculosTrenas.Valor;
            });
        }

        /// <summary>
        /// Clears the activity of matching rows instead of removing them from the list.
        /// </summary>
        public void RemoverSetor(IList<TSetor> setoresEvento)
        {
            List<SetorEvento> setoresCache;
            foreach (var setorEvento in setoresEvento)
            {
                // Planned sectors use the weekday of DataExecucao. Others use the weekday of the
                // vehicle's DataHora, matching where the add paths stored them.
                setoresCache = _cache.Carregar<List<SetorEvento>>(GerarChaveCache.ChaveSetoresGridCacheCodigo(setorEvento.Codigo, setorEvento.Codigo > 0 ? setorEvento.DataExecucao.DayOfWeek : setorEvento.Veiculo.DataHora.DayOfWeek));

                if (setoresCache != null && setoresCache.Count > 0)
                {
                    var setores = setoresCache.Where(x => x.CodigoVeiculo == setorEvento.Veiculo.Codigo && x.Controle.Equals(setorEvento.Controle));
                    if (setores != null && setores.Any())
                        setores.AsParallel().ForAll(setorEncontrado =>
                        {
                            setorEncontrado.AtividadeCor = CorBranca;
                            setorEncontrado.Atividade = string.Empty;
                            setorEncontrado.CodigoAtividade = 0;
                            // NaoRoteirizado rows read ForaDaAgenda, Inexistente rows read
                            // Inexistente, and all other rows read Executado.
                            setorEncontrado.Situacao = setorEncontrado.StatusAbertura == (int)TipoStatusAbertura.NaoRoteirizado ? TipoSituacaoSetor.ForaDaAgenda.Descricao() : GetStatusAbertura(setorEncontrado.StatusAbertura, TipoSituacaoSetor.Executado.Descricao());
                            // Copies the row's company onto the event, so the caller can read it
                            // after the call.
                            setorEvento.CodigoEmpresa = setorEncontrado.CodigoEmpresa;
                        });
                }
            }
        }

        /// <summary>
        /// Loads every sector with its areas from the remote side and caches each one under its own
        /// area key, replacing what was there. The flag is sent as the text of the bool.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresAreasECoordenadas(bool forceCache = false)
        {

            var dados = new Dictionary<string, string>
                {
                    {"forceCache", forceCache.ToString()},
                };

            var setores = _cliente.GetListaObjeto<Setor>("Setores/Consulta/CarregarSetoresAreasECoordenadas", dados);
            if (setores != null)
            {
                foreach (var setor in setores)
                    _cache.Adicionar(GerarChaveCache.ChaveSetorArea(setor.Codigo), setor);
            }
            // Returns the client's result as it came, which may be null.
            return setores;
        }

        /// <summary>
        /// Reads through the area cache for one sector.
        /// </summary>
        public Setor CarregarAreasECoordenadas(int codigoSetor)
        {
            var setor = _cache.Carregar<Setor>(GerarChaveCache.ChaveSetorArea(codigoSetor));
            if (setor == null)
            {
                //não encontrou no cache, busca do banco
                var setores = CarregarSetoresAreasECoordenadas();
                // A miss reloads and re-caches all sectors, so one missing sector costs a full
                // load. Returns null when the sector is absent from the load too.
                setor = setores?.FirstOrDefault(x => x.Codigo == codigoSetor);
            }
            return setor;
        }

        /// <summary>
        /// Replaces one sector's cached areas with a fresh remote copy, or adds it when it was not
        /// cached. The reply is stored as it came.
        /// </summary>
        public void AtualizarCacheCoordenadasSetor(int codigoSetor)
        {
            var dados = new Dictionary<string, string>
                {
                    {"codigoSetor", codigoSetor.ToString()},
                };

            var setor = _cliente.GetObject<Setor>("Setores/Consulta/AtualizarCacheCoordenadasSetor", dados);
            var setorCache = _cache.Carregar<Setor>(GerarChaveCache.ChaveSetorArea(codigoSetor));
            if (setorCache != null)
            {
                _cache.Atualizar(GerarChaveCache.ChaveSetorArea(codigoSetor), setor);
            }
            else
                _cache.Adicionar(GerarChaveCache.ChaveSetorArea(codigoSetor), setor);

        }

        /// <summary>
        /// Rebuilds the planned grid from a JSON string returned by the remote side. Any exception
        /// is logged and gives an empty list, and the cache may then be only partly rebuilt.
        /// </summary>
        public IEnumerable<SetorEvento> CarregarSetoresPlanejado()
        {
            try
            {
                List<SetorEvento> setores = new List<SetorEvento>();
                var dados =
                    _cliente.GetObject<string>("Setores/Consulta/CarregarSetoresPlanejado",
                        new Dictionary<string, string>());

                var listaSetores = dados.JsonToObject<List<SetorEvento>>();
                if (listaSetores != null)
                {
                    setores = listaSetores;

                    // The whole list is stored under the single grid key, which
                    // AtualizarUltimoValorTrena reads.
                    _cache.RemoverCache(GerarChaveCache.ChaveSetoresGridCache());
                    _cache.Adicionar<IList<SetorEvento>>(GerarChaveCache.ChaveSetoresGridCache(), setores);

                    // Rows are grouped by sector code and the seven weekday flags. Rows of one
                    // sector with different flag patterns form separate groups.
                    setores.GroupBy(x => new { x.CodigoSetor, x.Segunda, x.Terca, x.Quarta, x.Quinta, x.Sexta, x.Sabado, x.Domingo }).ToList().ForEach(item =>
                    {
                        List<SetorEvento> lista = item.ToList();

                        // Keeps only the weekdays flagged "T". A null flag counts as not planned.
                        List<KeyValuePair<DayOfWeek, string>> dias = (new Dictionary<DayOfWeek, string>()
                        {
                            {DayOfWeek.Monday, item.Key.Segunda},
                            {DayOfWeek.Tuesday, item.Key.Terca},
                            {DayOfWeek.Wednesday, item.Key.Quarta},
                            {DayOfWeek.Thursday, item.Key.Quinta},
                            {DayOfWeek.Friday, item.Key.Sexta},
                            {DayOfWeek.Saturday, item.Key.Sabado},
                            {DayOfWeek.Sunday, item.Key.Domingo},
                        }).Where(x => x.Value != null && x.Value.Equals("T")).ToList();

                        // Each flagged day's key is replaced by this group's list. For example,
                        // sector 12 flagged on Monday and Wednesday gets the same list under (12,
                        // Monday) and (12, Wednesday). If two groups of one sector flag the same
                        // day, the one processed last wins. A null sector code writes to code 0,
                        // the key also used for sectorless rows.
                        dias.ForEach(x =>
                        {
                            _cache.RemoverCache(GerarChaveCache.ChaveSetoresGridCacheCodigo(item.Key.CodigoSetor.GetValueOrDefault(), x.Key));
                            _cache.Adicionar(GerarChaveCache.ChaveSetoresGridCacheCodigo(item.Key.CodigoSetor.GetValueOrDefault(), x.Key), lista);
                        });
                    });
                }
                // A null deserialisation result returns an empty list and leaves the cache
                // untouched.
                return setores;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<SetorEvento>();
            }
        }

        /// <summary>
        /// Reads the latest status recorded for a vehicle and session on a planned sector. ToString
        /// is called on sessao, so it must not be null.
        /// </summary>
        public StatusSetor CarregarUltimoApontamento(int codigoVeiculo, string sessao)
        {
            var dados = new Dictionary<string, string>
                {
                    {"codigoVeiculo", codigoVeiculo.ToString()},
                    {"sessao", sessao.ToString()},
                };

            return _cliente.GetObject<StatusSetor>("Setores/Consulta/CarregarUltimoApontamentoStatus", dados);
        }

        /// <summary>
        /// Same request shape as CarregarUltimoApontamento, sent to the route for vehicles outside
        /// any sector.
        /// </summary>
        public StatusSetor CarregarUltimoApontamentoSetorInexistente(int codigoVeiculo, string sessao)
        {
            var dados = new Dictionary<string, string>
                {
                    {"codigoVeiculo", codigoVeiculo.ToString()},
                    {"sessao", sessao.ToString()},
                };

            return _cliente.GetObject<StatusSetor>("Setores/Consulta/CarregarUltimoApontamentoStatusSetorInexistente",
                dados);
        }

        /// <summary>
        /// Reads one vehicle by code. AdicionaSetorInexistenteCache uses it only for the company
        /// code.
        /// </summary>
        public Veiculo CarregarVeiculoPorCodigo(int codigoVeiculo)
        {
            var dados = new Dictionary<string, string>
                {
                    {"codigoVeiculo", codigoVeiculo.ToString()},
                };

            return _cliente.GetObject<Veiculo>("Setores/Consulta/CarregarVeiculoPorCodigo", dados);
        }

        /// <summary>
        /// Returns the drivers' text for a vehicle and session.
        /// </summary>
        public string CarregarMotoristasSetor(int codigoVeiculo, string controle)
        {
            var dados = new Dictionary<string, string>
                {
                    {"codigoVeiculo", codigoVeiculo.ToString()},
                    {"controle", controle},
                };

            string result = _cliente.GetString("Setores/Consulta/CarregarMotoristasSetor", dados);
            // The first and last characters of the reply are dropped, and a null reply stays null.
            result = result?.Substring(1, result.Length - 2);
            return result;
        }

        /// <summary>
        /// Reads the planned rows of one sector for a date straight from the remote side, without
        /// using the cache. The date is sent in UTC with the "u" sortable pattern.
        /// </summary>
        public List<SetorEvento> ConsultarSetorBD(TSetor setor)
        {
            var dados = new Dictionary<string, string>
                 {
                    {"codigoSetor", setor.Codigo.ToString()},
                    {"dataExecucao", $"{setor.DataExecucao.ToUniversalTime():u}"},
                 };

            var result = _cliente.GetListaObjeto<SetorEvento>("Setores/Consulta/CarregarSetoresPlanejadoPorCodigo", dados);
            return result?.ToList();
        }

        /// <summary>
        /// Finds the cached row of a vehicle and session for the sector and day of the event.
        /// Returns null when the key has no list or nothing matches.
        /// </summary>
        public SetorEvento CarregarSetorVeiculoCache(TSetor setor)
        {
            // The same date rule as RemoverSetor picks the weekday key, so this finds rows where
            // the add paths stored them.
            DateTime setorDataExecucao = setor.Codigo > 0 ? setor.DataExecucao : setor.Veiculo.DataHora;

            var setorCache = _cache.Carregar<List<SetorEvento>>(GerarChaveCache.ChaveSetoresGridCacheCodigo(setor.Codigo, setorDataExecucao.DayOfWeek));
            if (setorCache != null)
            {
                // Rows without a DataExecucao count as being on the requested day.
                var setores = setorCache.Where(x => (x.DataExecucao ?? setorDataExecucao).Date == setorDataExecucao.Date && x.CodigoVeiculo == setor.Veiculo.Codigo && x.Controle == setor.Controle);

                if (setores.Count() == 1 && setores.Any(x => x.CodigoVeiculo == 0))
                    setores = setores.Where(x => x.CodigoVeiculo == 0);

                return setores.FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Reads a vehicle's last position through the cache. A miss fetches it, stores it under
        /// the vehicle key and merges it into the shared vehicle list.
        /// </summary>
        public VeiculoAtualizado CarregarVeiculoAtualizadoUltimaPosicaoStatus(int codigoVeiculo)
        {
            var veiculo = _cache.Carregar<VeiculoAtualizado>(GerarChaveCache.ChaveVeiculoUltimaPosicaoStatus(codigoVeiculo));
            if (veiculo != null)
                return veiculo;

            var dados = new Dictionary<string, string>
            {
                {"codigoVeiculo", codigoVeiculo.ToString()},
            };

            veiculo = _cliente.GetObject<VeiculoAtualizado>("Setores/Consulta/CarregarVeiculoAtualizadoUltimaPosicaoStatus", dados);
            if (veiculo != null)
            {
                _cache.Adicionar(GerarChaveCache.ChaveVeiculoUltimaPosicaoStatus(codigoVeiculo), veiculo);
                AtualizarCacheVeiculos(veiculo);
            }

            return veiculo;
        }

        /// <summary>
        /// Keeps the shared vehicle list in step with single-vehicle entries. An entry with the
        /// same vehicle code is removed and the new one is added at the end.
        /// </summary>
        private void AtualizarCacheVeiculos(VeiculoAtualizado veiculo)
        {
            var veiculos = _cache.Carregar<IList<VeiculoAtualizado>>(GerarChaveCache.ChaveVeiculosUltimasPosicoesStatus());
            if (veiculos == null)
            {
                veiculos = new List<VeiculoAtualizado> { veiculo };
                // Creates the list with this vehicle as its only entry when none was cached.
                _cache.Adicionar<IEnumerable<VeiculoAtualizado>>(GerarChaveCache.ChaveVeiculosUltimasPosicoesStatus(), veiculos);
            }
            else
            {
                if (!veiculos.Any(v => v.CodigoVeiculo == veiculo.CodigoVeiculo))
                    veiculos.Add(veiculo);
                else
                {
                    veiculos.Remove(veiculos.First(v => v.CodigoVeiculo == veiculo.CodigoVeiculo));
                    veiculos.Add(veiculo);
                }
            }
        }

        /// <summary>
        /// Returns the cached vehicle list unless reciclar is true or nothing is cached. A reload
        /// replaces the list and each per-vehicle entry, and an exception is logged and returns an
        /// empty list.
        /// </summary>
        public IEnumerable<VeiculoAtualizado> CarregarVeiculosAtualizadosUltimaPosicaoStatus(bool reciclar = false)
        {
            try
            {
                IEnumerable<VeiculoAtualizado> veiculos = _cache.Carregar<IList<VeiculoAtualizado>>(GerarChaveCache.ChaveVeiculosUltimasPosicoesStatus()); if (veiculos != null && !reciclar)
                    return veiculos;

                var dados = new Dictionary<string, string>();

                veiculos = _cliente.GetListaObjeto<VeiculoAtualizado>("Setores/Consulta/CarregarVeiculosAtualizadosUltimaPosicaoStatus", dados);
                if (veiculos != null)
                {
                    _cache.Adicionar(GerarChaveCache.ChaveVeiculosUltimasPosicoesStatus(), veiculos);
                    foreach (var veiculo in veiculos)
                        _cache.Adicionar(GerarChaveCache.ChaveVeiculoUltimaPosicaoStatus(veiculo.CodigoVeiculo), veiculo);
                }

                return veiculos;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<VeiculoAtualizado>();
            }
        }

        /// <summary>
        /// Updates ignition and connection only for a vehicle already cached. Events for vehicles
        /// not yet loaded are dropped.
        /// </summary>
        public void AtualizarVeiculoOrigemEventoStatus(TStatusVeiculo status)
        {
            var veiculo = _cache.Carregar<VeiculoAtualizado>(GerarChaveCache.ChaveVeiculoUltimaPosicaoStatus(status.CodigoVeiculo));
            if (veiculo != null)
            {
                veiculo.StatusIgnicao = status.Ignicao;
                veiculo.Conectado = status.Conectado;
            }
        }

        /// <summary>
        /// Copies position, motion and meter readings onto a vehicle already cached. Uncached
        /// vehicles are ignored, as in AtualizarVeiculoOrigemEventoStatus.
        /// </summary>
        public void AtualizarVeiculoOrigemEventoPeriodico(TPontoPeriodico periodico)
        {
            var veiculo = _cache.Carregar<VeiculoAtualizado>(GerarChaveCache.ChaveVeiculoUltimaPosicaoStatus(periodico.CodigoVeiculo));
            if (veiculo != null)
            {
                veiculo.DataHora = periodico.DataHora;
                veiculo.Latitude = periodico.Latitude;
                veiculo.Longitude = periodico.Longitude;
                veiculo.Parado = periodico.Parado;
                veiculo.Velocidade = periodico.Velocidade;
                veiculo.Hodometro = (int)periodico.Hodometro;
                veiculo.Horimetro = periodico.Horimetro;
            }
        }

        /// <summary>
        /// Refreshes percentages for one sector on the weekday of the event. Only rows whose
        /// DataExecucao equals the event day at 00:00 match, so a row dated 08:30 that day is not
        /// changed. A missing percentage becomes 0.
        /// </summary>
        public void AlterarCumprimentoPacman(TSetorCumprimentoPacMan pacman)
        {
            var setorCache = _cache.Carregar<List<SetorEvento>>(GerarChaveCache.ChaveSetoresGridCacheCodigo(pacman.CodigoSetor, pacman.DataHora.DayOfWeek));
            if (setorCache != null)
                foreach (var item in setorCache.Where(x => x.DataExecucao == pacman.DataHora.Date))
                    item.Porcentagem = CarregarPorcentagemPorSetor(item.CodigoSetor.GetValueOrDefault(), pacman.DataHora) ?? 0;
        }

        /// <summary>
        /// Sends the date in UTC with the "u" pattern. Returns null when the remote side has no
        /// record.
        /// </summary>
        public SetorPorcentagem ConsultarPorcentagemSetor(int codigoSetor, DateTime dtExecucao)
        {
            var dados = new Dictionary<string, string>
            {
                {"codigoSetor", codigoSetor.ToString()},
                {"dataColeta", $"{dtExecucao.ToUniversalTime():u}"},
            };

            return _cliente.GetObject<SetorPorcentagem>("Setores/Consulta/CarregarPorcentagemSetor", dados);
        }

        /// <summary>
        /// Builds the grid for a user. It reads the user's sectors, collects today's cached rows,
        /// and loads alarm counts and latest statuses in bulk. Each row then gets its vehicle data
        /// and colours. A user with no sectors gets an empty list.
        /// </summary>
        public IEnumerable<GridSetores> CarregarSetoresUsuario(int codigoUsuario, int codigoEmpresa, List<int> listaOperacoes)
        {
            var dados = new Dictionary<string, string>
            {
                {"codigoUsuario", codigoUsuario.ToString()},
            };

            var result = _cliente.GetListaObjeto<ObjetoValor.SetorUsuario>("Setores/Consulta/CarregarSetoresUsuarioCodigo", dados);

            if (result != null && result.Any())
            {
                var setores = CarregarSetoresPlanejados(result, codigoEmpresa);
                var veiculos = new ConcurrentStack<VeiculoAtualizado>();

                // Alarm counts are requested once for all distinct vehicle codes, including 0 when
                // a row has that code.
                var veiculosCodigos = setores.Where(x => x.CodigoVeiculo.HasValue).Select(x => x.CodigoVeiculo.Value).Distinct().ToList();
                var alarmes = _comumServico.CarregarQuantidadeAlarmesPendentesPorVeiculo(veiculosCodigos, listaOperacoes);

                // Latest statuses are posted in one request, for rows with a positive vehicle code
                // only.
                var ultimosApontamentos = CarregarUltimosApontamentos(setores.Where(x => x.CodigoVeiculo.HasValue && x.CodigoVeiculo > 0).Select(x => new ObjetoValor.UltimoApontamento
                {
                    CodigoVeiculo = x.CodigoVeiculo.Value,
                    Controle = x.Controle
                }));

                setores.ForEach(setor =>
                {
                    VeiculoAtualizado veiculo = null;
                    if (setor.CodigoVeiculo.HasValue && setor.CodigoVeiculo > 0)
                    {
                        // Each row's vehicle comes from the cache or, on a miss, from the remote
                        // side, which also caches it.
                        veiculo = CarregarVeiculoAtualizadoUltimaPosicaoStatus(setor.CodigoVeiculo.Value);
                        if (veiculo != null)
                            veiculos.Push(veiculo);
                    }
                    // The user's sector entry is matched by sector code. It is read only for rows
                    // with a positive sector code.
                    var setorEncontrado = result.FirstOrDefault(x => x.CodigoSetor == setor.CodigoSetor);
                    AtualizarObjetoGrid(setor, alarmes, setorEncontrado, veiculo, ultimosApontamentos);
                });
                return setores;
            }
            return new List<GridSetores>();
        }

        /// <summary>
        /// Posts the vehicle and session pairs and returns the matching latest statuses.
        /// </summary>
        private IEnumerable<ObjetoValor.UltimoApontamento> CarregarUltimosApontamentos(IEnumerable<ObjetoValor.UltimoApontamento> setores)
        {
            return _cliente.PostObject<IEnumerable<ObjetoValor.UltimoApontamento>>("Setores/Consulta/CarregarUltimosApontamentos", setores);
        }

        /// <summary>
        /// Copies alarms, ignition, last position time, speed and coordinates only when the row has
        /// a positive vehicle code and the vehicle was found. The colour comes from the latest
        /// status matched by vehicle and session.
        /// </summary>
        private void AtualizarObjetoGrid(GridSetores setor, Dictionary<int, int> alarmes, ObjetoValor.SetorUsuario setorEncontrado, VeiculoAtualizado veiculo,
            IEnumerable<ObjetoValor.UltimoApontamento> ultimosApontamentos)
        {
            if (setor.CodigoVeiculo.HasValue &&
                setor.CodigoVeiculo > 0 &&
                veiculo != null)
            {
                if (alarmes != null && setor.CodigoVeiculo.HasValue && alarmes.ContainsKey(setor.CodigoVeiculo.Value))
                    setor.Alarmes = alarmes[setor.CodigoVeiculo.Value];
                setor.Ignicao = veiculo.StatusIgnicao;
                setor.UltimoPeriodico = veiculo.DataHora;
                setor.Velocidade = veiculo.Velocidade;
                setor.Latitude = veiculo.Latitude.GetValueOrDefault();
                setor.Longitude = veiculo.Longitude.GetValueOrDefault();

                var ultimoApontamento = ultimosApontamentos.FirstOrDefault(x => x.CodigoVeiculo == setor.CodigoVeiculo && x.Controle == setor.Controle);

                if (ultimoApontamento != null)
                    AtualizarCorSetor(setor, ultimoApontamento.StatusSetor);
            }

            // NaoRoteirizado reads ForaDaAgenda, Inexistente reads Inexistente, and any other
            // status keeps the row's situation.
            setor.Situacao = setor.StatusAbertura == (int)TipoStatusAbertura.NaoRoteirizado ? TipoSituacaoSetor.ForaDaAgenda.Descricao() : GetStatusAbertura(setor.StatusAbertura, setor.Situacao);
            // An empty or null street is replaced by the fixed "->->" text.
            setor.Logradouro = string.IsNullOrEmpty(setor.Logradouro) ? "->->" : setor.Logradouro;
            // Rows without a sector code are shown as NaoContestado.
            setor.Contestacao = ((setor.CodigoSetor.HasValue && setor.CodigoSetor > 0) ? setorEncontrado.Contestacao : StatusContestacao.NaoContestado);
        }

        /// <summary>
        /// Collects today's rows for the user's sectors and the company's sectorless rows. Today's
        /// percentages and pacman counts for all those sectors come from two bulk requests.
        /// </summary>
        private List<GridSetores> CarregarSetoresPlanejados(IEnumerable<ObjetoValor.SetorUsuario> result, int codigoEmpresa)
        {
            var porcentagens = CarregarPorcentagemSetores(DateTime.Now.Date);
            var pacmans =
                CarregarPacmansSetores(
                    result.Where(x => x.CodigoSetor.HasValue).Select(x => x.CodigoSetor.Value).ToList(), DateTime.Now.Date);

            var planejado = new ConcurrentStack<SetorEvento>();
            result.AsParallel().ForAll(x =>
            {
                var setoresCache = CarregarSetorCodigoCache(x.CodigoSetor.GetValueOrDefault());

                // A sector is included when today's list has rows and its Agenda is null, empty,
                // or contains today's date. For example, an Agenda holding only tomorrow's date
                // leaves the sector out.
                if (setoresCache != null && setoresCache.Any()
                                         && (!(x.Agenda != null && x.Agenda.Any()) || x.Agenda.Contains(DateTime.Now.Date)))
                {
                    foreach (var item in setoresCache)
                    {
                        // Writes the percentage and pacman fields onto the cached rows themselves.
                        // Sectors with no record get 0.
                        item.Porcentagem = porcentagens?.FirstOrDefault(y => y.Setor.Codigo == item.CodigoSetor)?.Porcentagem ?? 0;
                        item.PorcentagemForaOrdem = porcentagens?.FirstOrDefault(y => y.Setor.Codigo == item.CodigoSetor)?.PorcentagemForaOrdem ?? 0;
                        item.TotalPacman = pacmans?.FirstOrDefault(y => y.CodigoSetor == item.CodigoSetor)?.TotalPacmans ?? 0;
                        item.PacmanQueimados = pacmans?.FirstOrDefault(y => y.CodigoSetor == item.CodigoSetor)?.PacmansQueimados ?? 0;
                    }

                    planejado.PushRange(setoresCache.ToArray());
                }
            });

            // Sectorless rows come from code 0 for today and are kept only for the given company,
            // ordered by vehicle code.
            var setoresNaoPlanejado = CarregarSetorCodigoCache(0)?.Where(i => i.CodigoEmpresa == codigoEmpresa).OrderBy(x => x.CodigoVeiculo).ToList();

            if (setoresNaoPlanejado != null && setoresNaoPlanejado.Any())
                planejado.PushRange(setoresNaoPlanejado.ToArray());

            // Rows are read from the stack, most recently pushed first. After mapping, the first
            // row seen for each id is kept and later ones are dropped.
            return planejado.MapearListaPara<GridSetores>().DistinctBy(x => x.id).ToList();
        }

        /// <summary>
        /// Sends a single date mapped to all the sector codes and returns the pacman totals per
        /// sector.
        /// </summary>
        private IEnumerable<PacmanQuery> CarregarPacmansSetores(List<int> setores, DateTime data)
        {
            var parametros = new Dictionary<DateTime, List<int>>()
            {
                {data, setores }
            };
            return _cliente.PostObject<IEnumerable<PacmanQuery>, Dictionary<DateTime, List<int>>>("Setores/Consulta/CarregarPacmansSetores",
                parametros);
        }

        /// <summary>
        /// Reads every sector's percentage for one date, with the date sent in UTC with the "u"
        /// pattern.
        /// </summary>
        private IEnumerable<SetorPorcentagem> CarregarPorcentagemSetores(DateTime dtExecucao)
        {
            var dados = new Dictionary<string, string>
            {
                {"dataColeta", $"{dtExecucao.ToUniversalTime():u}"},
            };

            return _cliente.GetListaObjeto<SetorPorcentagem>("Setores/Consulta/CarregarPorcentagemSetores", dados);
        }

        /// <summary>
        /// The grid version colours a row only for a notifying status that neither starts nor ends
        /// a sector, so start and end statuses leave the row's activity unchanged.
        /// </summary>
        private void AtualizarCorSetor(GridSetores setor, StatusSetor statusSetor)
        {
            if (
                statusSetor != null &&
                statusSetor.StatusSetores != null &&
                statusSetor.StatusSetores.Codigo > 0 &&
                statusSetor.StatusSetores.NotificaStatus.Equals("T") &&
                statusSetor.StatusSetores.FinalizaSetor.Equals("F") &&
                statusSetor.StatusSetores.IniciaSetor.Equals("F")
                )
            {
                // The inside test uses the coordinates recorded with the status, not the vehicle's
                // current ones. A row without a sector code counts as outside.
                var dentro = setor.CodigoSetor.HasValue && setor.CodigoSetor > 0 && VerificaDentroSetor(setor.CodigoSetor.GetValueOrDefault(), statusSetor.Latitude, statusSetor.Longitude);
                if (statusSetor.StatusSetores.VerificaPeriodicoFora.Equals("T") && !dentro)
                {
                    setor.AtividadeCor = statusSetor.StatusSetores.CorPeriodicoFora;
                }
                else if (statusSetor.StatusSetores.VerificaPeriodicoDentro.Equals("T") && dentro)
                {
                    setor.AtividadeCor = statusSetor.StatusSetores.CorPeriodicoDentro;
                }
                else
                {
                    setor.AtividadeCor = statusSetor.StatusSetores.Cor;
                }
                setor.Atividade = statusSetor.StatusSetores.Descricao;
                setor.CodigoAtividade = statusSetor.StatusSetores.Codigo;
            }
        }

        /// <summary>
        /// Maps Inexistente to its description and leaves any other situation text unchanged.
        /// </summary>
        private string GetStatusAbertura(int statusAbertura, string situacao)
        {
            return statusAbertura == (int)TipoStatusAbertura.Inexistente ? TipoSituacaoSetor.Inexistente.Descricao() : situacao;
        }

        /// <summary>
        /// Reads the grid for a user and date straight from the remote side and adds alarm counts.
        /// Returns null when the remote side returns null.
        /// </summary>
        public IEnumerable<GridSetores> CarregarGridSetores(int codigoUsuario, DateTime data, List<int> listaOperacoes)
        {
            var dados = new Dictionary<string, string>
            {
                {"codigoUsuario", codigoUsuario.ToString()},
                {"data", $"{data.ToUniversalTime():u}"},
            };
            var lockObject = new object();
            var setores = _cliente.GetListaObjeto<GridSetores>("Setores/Consulta/CarregarGridSetoresUsuario", dados);
            if (setores == null) return setores;

            var veiculosCodigos = setores.Where(x => x.CodigoVeiculo.HasValue).Select(x => x.CodigoVeiculo.Value).Distinct().ToList();
            var alarmes = _comumServico.CarregarQuantidadeAlarmesPendentesPorVeiculo(veiculosCodigos, listaOperacoes);
            // Each row is written under one lock, so the parallel loop writes alarm counts one row
            // at a time.
            setores.AsParallel().ForAll(item =>
            {
                lock (lockObject)
                {
                    if (item.CodigoVeiculo.HasValue && alarmes != null && alarmes.ContainsKey(item.CodigoVeiculo.Value))
                        item.Alarmes = alarmes[item.CodigoVeiculo.Value];
                }
            });
            return setores;
        }

        /// <summary>
        /// Returns just the percentage value, or null when the remote side has no record.
        /// </summary>
        public double? CarregarPorcentagemPorSetor(int codigoSetor, DateTime dt)
        {
            var porcentagem = ConsultarPorcentagemSetor(codigoSetor, dt);
            if (porcentagem != null)
                return porcentagem.Porcentagem;

            return null;
        }

        /// <summary>
        /// Reads today's weekday list for a sector. Code 0 returns the sectorless rows.
        /// </summary>
        public List<SetorEvento> CarregarSetorCodigoCache(int codigoSetor)
        {
            return _cache.Carregar<List<SetorEvento>>(GerarChaveCache.ChaveSetoresGridCacheCodigo(codigoSetor,
                DateTime.Now.Date.DayOfWeek));
        }

        /// <summary>
        /// From here on, every query except CarregarSetoresPorPonto goes straight to _servico with
        /// the same arguments and nothing is cached.
        /// </summary>
        public ApontamentosVeiculo CarregarUltimaAtividadeSetor(int codigoVeiculo, int codigoSetor, string sessao)
        {
            return _servico.CarregarUltimaAtividadeSetor(codigoVeiculo, codigoSetor, sessao);
        }

        public DetalheSetor CarregarDetalhesPlanejamentoSetor(int? codigoSetor, DateTime data, int codigoEmpresa)
        {
            return _servico.CarregarDetalhesPlanejamentoSetor(codigoSetor, data, codigoEmpresa);
        }

        public DetalheSetor CarregarPlanejamentoVeiculos(int codigoSetor, DateTime data)
        {
            return _servico.CarregarPlanejamentoVeiculos(codigoSetor, data);
        }

        public EmpresaConfiguracao CarregarConfiguracaoEmpresa(int codigoEmpresa)
        {
            return _servico.CarregarConfiguracaoEmpresa(codigoEmpresa);
        }

        public IEnumerable<AlarmeSetor> CarregarAlarmes(int codigoSetor, DateTime dataExecucao, string codigosVeiculo, string status, int take, int skip)
        {
            return _servico.CarregarAlarmes(codigoSetor, dataExecucao, codigosVeiculo, status, take, skip);
        }

        public IEnumerable<ApontamentosVeiculo> CarregarApontamentosSetor(int codigo)
        {
            return _servico.CarregarApontamentosSetor(codigo);
        }

        public IEnumerable<ContestacaoJustificativa> CarregarJustificativasSetor(int codigoSetor, DateTime dataColeta, int codigoEmpresa)
        {
            return _servico.CarregarJustificativasSetor(codigoSetor, dataColeta, codigoEmpresa);
        }

        public IEnumerable<ContestacaoPendente> CarregarContestacoesPendentes(int codigoUsuario, string listaOperacoes)
        {
            return _servico.CarregarContestacoesPendentes(codigoUsuario, listaOperacoes);
        }

        public IEnumerable<CumprimentoSetor> CarregarCumprimentosSetor(int codigoSetor, DateTime data)
        {
            return _servico.CarregarCumprimentosSetor(codigoSetor, data);
        }

        public IEnumerable<GridSetoresContestacao> CarregarGridSetoresUsuarioContestacao(int codigoUsuario, DateTime data)
        {
            return _servico.CarregarGridSetoresUsuarioContestacao(codigoUsuario, data);
        }

        public IEnumerable<Historico> CarregarContextosAlarmesGenericos(int codigoVeiculo, DateTime dataHoraAlarme)
        {
            return _servico.CarregarContextosAlarmesGenericos(codigoVeiculo, dataHoraAlarme);
        }

        public IEnumerable<HistoricoColetaVeiculo> CarregarHistoricoVeiculosSetor(int codigoSetor, DateTime data)
        {
            return _servico.CarregarHistoricoVeiculosSetor(codigoSetor, data);
        }

        public IEnumerable<HistoricoTrena> CarregarDadosGraficoTrena(int codigoSetorRealizado, int codigoVeiculo, DateTime dataInicio, DateTime? dataFim)
        {
            return _servico.CarregarDadosGraficoTrena(codigoSetorRealizado, codigoVeiculo, dataInicio, dataFim);
        }

        public IEnumerable<HistoricoTrena> CarregarDadosTrena(int codigoVeiculo, System.DateTime dataInicio, System.DateTime dataFim)
        {
            return _servico.CarregarDadosTrena(codigoVeiculo, dataInicio, dataFim);
        }

        public IEnumerable<HistoricoVeiculo> CarregarHistoricoPorData(int codigoSetor, DateTime data)
        {
            return _servico.CarregarHistoricoPorData(codigoSetor, data);
        }

        public IEnumerable<JustificativaCache> CarregarJustificativa(int codigoEmpresa)
        {
            return _servico.CarregarJustificativa(codigoEmpresa);
        }

        public IEnumerable<Justificativas> CarregarJustificativaTrechos(int codigoVinculacaoJustTrechos)
        {
            return _servico.CarregarJustificativaTrechos(codigoVinculacaoJustTrechos);
        }

        public IEnumerable<Justificativas> CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, List<int> listaVinculacaoJustificativa)
        {
            return _servico.CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, listaVinculacaoJustificativa);
        }

        public IEnumerable<Justificativas> CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, int codigoEmpresa, Vinculacoes listaVinculacoes)
        {
            return _servico.CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, codigoEmpresa, listaVinculacoes);
        }

        public IEnumerable<OcorrenciaNavegador> CarregarOcorrenciaNavegadorFoto(int codigoSetorCumprimento, int codigoVeiculo)
        {
            return _servico.CarregarOcorrenciaNavegadorFoto(codigoSetorCumprimento, codigoVeiculo);
        }

        public IEnumerable<Pacman> CarregaOcorrenciasPacmanPorAlarme(int codigoAlarme)
        {
            return _servico.CarregaOcorrenciasPacmanPorAlarme(codigoAlarme);
        }

        public IEnumerable<Pacman> CarregarPacmans(int codigoSetor, DateTime data)
        {
            return _servico.CarregarPacmans(codigoSetor, data);
        }

        public IEnumerable<Pacman> CarregarPacmansCumprimento(int codigoSetorCumprimento)
        {
            return _servico.CarregarPacmansCumprimento(codigoSetorCumprimento);
        }

        public IEnumerable<RastreamentoHistorico> CarregarHistoricoVeiculoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim)
        {
            return _servico.CarregarHistoricoVeiculoPorData(codigoVeiculo, dataHoraInicio, dataHoraFim);
        }

        public IEnumerable<RotaCompletaSetor> CarregarRotaCompleta(int codigoSetor, DateTime data)
        {
            return _servico.CarregarRotaCompleta(codigoSetor, data);
        }

        public IEnumerable<Setor> CarregarSetoresAfetadosPeloReprocessamento(ValidacaoVeiculosColetaReprocessamento validacaoVeiculosColetas)
        {
            return _servico.CarregarSetoresAfetadosPeloReprocessamento(validacaoVeiculosColetas);
        }

        public IEnumerable<Setor> CarregarSetoresPorCodigoUsuario(int codigoUsuario)
        {
            return _servico.CarregarSetoresPorCodigoUsuario(codigoUsuario);
        }

        public IEnumerable<SetorPorcentagem> CarregarSetoresAreasECoordenadasPorUsuario(int codigoUsuario)
        {
            return _servico.CarregarSetoresAreasECoordenadasPorUsuario(codigoUsuario);
        }

        public IEnumerable<SetorRota> CarregarRotasPlanejadas(int codigoSetor, DateTime data)
        {
            return _servico.CarregarRotasPlanejadas(codigoSetor, data);
        }

        public IEnumerable<SetorRota> CarregarSetorPlanejado(int codigoSetor, DateTime data)
        {
            return _servico.CarregarSetorPlanejado(codigoSetor, data);
        }

        public IEnumerable<TiposReferencias> CarregarTiposReferencias(List<int> listaOperacoes, int codigoEmpresa)
        {
            return _servico.CarregarTiposReferencias(listaOperacoes, codigoEmpresa);
        }

        public IEnumerable<VeiculoViagemSetor> CarregarVeiculosViagem(int codigoSetor, int codigoEmpresa, int codigoUsuario, DateTime dataExecucao)
        {
            return _servico.CarregarVeiculosViagem(codigoSetor, codigoEmpresa, codigoUsuario, dataExecucao);
        }

        public IEnumerable<ViaObstruida> CarregarViaObstruida(string codigos)
        {
            return _servico.CarregarViaObstruida(codigos);
        }

        public IEnumerable<int> CarregarCodigosSetoresPorUsuario(int codigoUsuario)
        {
            return _servico.CarregarCodigosSetoresPorUsuario(codigoUsuario);
        }

        public List<ContestacaoOV> CarregarContestacao(int codigoSetor, DateTime data)
        {
            return _servico.CarregarContestacao(codigoSetor, data);
        }

        /// <summary>
        /// Finds the user's sectors whose areas contain a point. Areas come from _servico, and an
        /// area without coordinates becomes an empty polygon. The test is
        /// IdentificaPontoForma.IsPointInListPolygon with true as its third argument.
        /// </summary>
        public List<Setor> CarregarSetoresPorPonto(double latitude, double longitude, int codigoUsuario)
        {
            var setores = CarregarSetoresAreasECoordenadasPorUsuario(codigoUsuario).Select(x => x.Setor).ToList();
            var listaSetores = new List<Setor>();

            setores.ForEach(setor =>
            {
                var posicoesSetor = setor.Areas.Select(a => (a.Coordenadas != null) ? a.Coordenadas.Select(c => new Posicao((double)c.Latitude, (double)c.Longitude)).ToList() : new List<Posicao>());

                if (IdentificaPontoForma.IsPointInListPolygon(posicoesSetor.ToList(), new Posicao(latitude, longitude), true))
                    listaSetores.Add(setor);
            });

            return listaSetores;
        }

        public PacmansRealizado CarregarPacmansNaoCumpridos(int codigoSetorCumprimento, int codigoVeiculo)
        {
            return _servico.CarregarPacmansNaoCumpridos(codigoSetorCumprimento, codigoVeiculo);
        }

        public Referencias CarregarClientesEReferencias(List<int> listaOperacoes, bool prefeitura, int codigoEmpresa)
        {
            return _servico.CarregarClientesEReferencias(listaOperacoes, prefeitura, codigoEmpresa);
        }

        public Setor CarregarSetorPorCodigo(int codigoSetor)
        {
            return _servico.CarregarSetorPorCodigo(codigoSetor);
        }

        public SetoresDescumpridosAlarmes CarregarSetoresDescumpridosAlarmes(int codigoSetor, DateTime data)
        {
            return _servico.CarregarSetoresDescumpridosAlarmes(codigoSetor, data);
        }

        public TipoReferenciaForma CarregarTipoReferenciaFormaPorCodigoDoTipo(int codigoTipoReferencia, Enumeradores.TipoReferencia tipoReferencia)
        {
            return _servico.CarregarTipoReferenciaFormaPorCodigoDoTipo(codigoTipoReferencia, tipoReferencia);
        }

        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipo)
        {
            return _servico.CarregarTiposVeiculosPorCodigo(codigoTipo);
        }

        public VeiculoATelemetriaMotorista CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme)
        {
            return _servico.CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(codigoAlarme);
        }

        public VeiculoAlarme CarregarAlarmePorCodigoDetalhes(int codigoAlarme)
        {
            return _servico.CarregarAlarmePorCodigoDetalhes(codigoAlarme);
        }

        #endregion

        #region IDisposable
        /// <summary>
        /// Empty: the cache, client and services are passed in, and this method does not dispose
        /// them.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
    }
}
