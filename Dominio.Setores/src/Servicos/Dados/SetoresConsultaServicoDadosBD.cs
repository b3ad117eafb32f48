/*
 * Loads sector data from the database for sector maps, grids, dispute screens and planning
 * details. It combines three injected collaborators: `_servicoBD` for entity queries built from
 * specifications and eager includes, `_repositoryDapper` for raw SQL, and `_servicoComum` for
 * vehicles by operation and for justifications. The constructor registers AutoMapper maps that the
 * later `MapearPara` and `MapearListaPara` calls depend on. The public loaders chain private
 * helpers across both parts of this partial class. For example, the dispute grid runs one
 * permission query, groups its rows per sector, picks each sector's dispute status and responsible
 * person, and then filters the lines by group history and by specific schedule. One lock object in
 * this part is shared with the per-sector coordinate loader in the other part.
 */
using AutoMapper;
using Contexto.Setores.DB;
using Contexto.Setores.Entidades;
using Contexto.Setores.Tipos;
using Dominio.Comum.Contratos.Dados;
using Dominio.Setores.Contratos.Dados;
using Dominio.Setores.Especificacao;
using Dominio.Setores.ObjetoValor;
using Dominio.Setores.ObjetoValor.Eventos;
using Dominio.Setores.Query;
using InfraEstrutura;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.Dominio.Modelo;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dominio.Setores.Enumeradores;
using InfraEstrutura.Dapper;
using System.Data.Entity;
using System.Collections.Concurrent;
using Aplicacao.Geral;
using InfraEstrutura.Geral;

namespace Dominio.Setores.Servicos.Dados
{
    internal partial class SetoresConsultaServicoDadosBD : ISetoresConsultaServicoDados, IDisposable
    {
        #region propriedades/fields

        /// <summary>
        /// Instance lock taken by both coordinate loaders, this class's bulk loader and the
        /// per-sector one. Because it is an instance field, it serializes calls made through one
        /// instance only, not across instances.
        /// </summary>
        private readonly object locker = new object();

        /// <summary>
        /// Entity query service. Its `CarregarPorEspecificacoes`, `CarregarTodos` and
        /// `CarregarPorCodigo` calls back every entity-based loader here, including both coordinate
        /// loaders.
        /// </summary>
        private readonly IConsultaEntidadesDominioServico<ContextoSetores> _servicoBD;
        /// <summary>
        /// Common service, used here only for the user's vehicles by operation and for a company's
        /// justification list.
        /// </summary>
        private readonly IComumConsultaServicoDados _servicoComum;
        /// <summary>
        /// Raw SQL repository. Every call in this class passes `true` as the third argument to
        /// `GetList`. Many callers add `?? new List` because they treat a null result as empty.
        /// </summary>
        private readonly IRepositoryDapper _repositoryDapper;

        private int CorBranca
        {
            get
            {
                // 16777215 is 0xFFFFFF, the 24-bit RGB value with all channels at maximum.
                // `PreencherSetorInexistente` applies it as the activity colour when the query
                // returns none.
                return 16777215;
            }
        }

        #endregion

        #region contrutores

        public SetoresConsultaServicoDadosBD(IConsultaEntidadesDominioServico<ContextoSetores> servicoBD, IComumConsultaServicoDados servicoComum, IRepositoryDapper repositoryDapper)
        {
            // The three dependencies are stored as given. Nothing here checks them for null, so a
            // missing one only fails at its first use.
            _servicoBD = servicoBD;
            _servicoComum = servicoComum;
            _repositoryDapper = repositoryDapper;
                      
            // These maps are registered on AutoMapper's static `Mapper`, so they apply
            // process-wide. `CarregarRotaCompleta` maps realized sectors to `RotaCompletaSetor`,
            // `CarregarPlanejamentoVeiculos` maps them to `SetorRealizadoMotorista`, and
            // `CarregarHistoricoPorSetor` maps collections to `SetorColetaHistorico`. Removing a
            // map breaks those calls.
            Mapper.CreateMap<MacroSetorCoordenada, SetorAreaCoordenada>();
            Mapper.CreateMap<RastreamentoHistorico, Historico>();
            Mapper.CreateMap<SetorRealizado, RotaCompletaSetor>();
            Mapper.CreateMap<SetorRealizado, SetorRealizadoMotorista>();
            Mapper.CreateMap<SetoresColeta, SetorColetaHistorico>();
        }

        #endregion

        public Veiculo CarregarVeiculoPorCodigo(int codigoVeiculo)
        {
            // Primary-key load through the entity service, with no related data included.
            return _servicoBD.CarregarPorCodigo<Veiculo>(codigoVeiculo);
        }

        public IEnumerable<Setor> CarregarSetoresAreasECoordenadas(bool forceCache = false)
        {

            // The start and finish log lines share the "CACHE COORDENADAS SETORES" prefix, so one
            // load can be paired in the log.
            Logger.Info("CACHE COORDENADAS SETORES: Iniciando ...");
            Stopwatch stopwatch = new Stopwatch();
            // The timer covers the sector query and the whole parallel coordinate fill, and stops
            // only after `ForAll` has returned.
            stopwatch.Start();

            // The areas are queried in batches of 1500 codes, so each coordinate query's code list
            // stays bounded. For example, 4000 areas make three batches: 1500, 1500 and 1000.
            int tamanhoParticao = 1500;

            // The areas are included with the sectors and materialized with `ToList`, so they are
            // in memory before the parallel partitions read them.
            var setores = _servicoBD.CarregarPorEspecificacoes<Setor>(
                                SetoresEspecificacao.CarregarTodosSetores(),
                                x => x.Areas).ToList();

            // Each area belongs to exactly one partition. The parallel writes in ForAll therefore
            // never touch the same area twice.
            setores.SelectMany(s => s.Areas)
                .ToList()
                .Partition(tamanhoParticao)
                .AsParallel()
                .ForAll(a =>
                {
                    // Each partition has its own `coords` variable, so the grouped result of one
                    // partition is never visible to another.
                    IList<IGrouping<int, SetorAreaCoordenada>> coords = null;
                    // The connection behind _servicoBD is shared by all parallel partitions, so
                    // coordinate queries run one at a time under this lock. Only the in-memory
                    // grouping and assignment below run concurrently.
                    lock (locker)
                    {
                        // This query receives only the area codes of its own partition. `ToList`
                        // runs inside the lock, so the database enumeration completes before
                        // another partition may start its query.
                        coords = _servicoBD.CarregarPorEspecificacoes<SetorAreaCoordenada>
                              (
                                  SetoresEspecificacao.CarregarCoordenadaPorArea(a.Select(x => x.Codigo))
                              ).GroupBy(c => c.CodigoArea).ToList();
                    }

                    // The inner parallel loop only reads `coords` and writes to its own area
                    // object. Because each area belongs to one partition, no two threads assign
                    // the same area.
                    a.AsParallel().ForAll(area =>
                    {
                        // An area with no coordinates gets null, not an empty list. Each area's
                        // coordinates are kept in ascending Codigo order.
                        area.Coordenadas = coords.FirstOrDefault(b => b.Key == area.Codigo)?.OrderBy(x => x.Codigo).ToList();
                        // This clears the back-reference from area to sector, so the cached graph
                        // has no cycle. The sector still reaches its areas through Areas.
                        area.Setor = null;
                    });

                });

            stopwatch.Stop();
            // The elapsed time is in milliseconds and covers everything since the timer started.
            Logger.Info(string.Format("CACHE COORDENADAS SETORES: Finalizado em {0} ms.", stopwatch.ElapsedMilliseconds));

            // The same sector objects are returned, now with their areas filled in place by the
            // parallel loops.
            return setores;
        }

        public IEnumerable<GridSetoresContestacao> CarregarGridSetoresUsuarioContestacao(int codigoUsuario, DateTime data)
        {
            // Any exception from building or running the query, or from building the grid, is
            // logged and turned into an empty grid. Callers therefore see a failure the same way
            // as a day with no rows.
            try
            {
                // The format arguments fill the query in order. The first is the day as
                // yyyy-MM-dd. The next two are the day's bounds, 00:00:00 to 23:59:59. For
                // example, 2024-03-05 gives 2024-03-05 00:00:00 and 2024-03-05 23:59:59. Then come
                // the user code and the weekday filter.
                string query = string.Format(Query.Query.ConsultaGridContestacao, 
                    data.ToString("yyyy-MM-dd"),
                    data.Date.ToString("yyyy-MM-dd HH:mm:ss"),
                    data.Date.AddDays(1).AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss"),
                    codigoUsuario,
                    GetDayOfWeekQuery(data));

                // Each row pairs one sector with one vehicle for the user on that day. Grouping by
                // sector happens in `CarregarGridContestacao`.
                var resultado = _repositoryDapper.GetList<SetorPermissaoUsuario>(query, null, true);

                // Only a non-empty result reaches `CarregarGridContestacao`, which relies on
                // having a first row to read the company code.
                if (resultado != null && resultado.Any())
                    return CarregarGridContestacao(resultado.ToList(), data);

                return new List<GridSetoresContestacao>();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<GridSetoresContestacao>();
            }
        }

        /// <summary>
        /// This returns an extra SQL condition that keeps only rows whose PVA column for the given
        /// weekday is 'T'. Every DayOfWeek value has a case, so the result is never empty.
        /// </summary>
        private string GetDayOfWeekQuery(DateTime data)
        {
            // Every `DayOfWeek` case below overwrites this value, so the empty start value is
            // never what the method returns.
            string dia = string.Empty;

            // The Portuguese column names map weekdays one to one. For example, a Friday date
            // yields the `SEXTA` condition.
            switch (data.DayOfWeek)
            {
                case DayOfWeek.Friday:
                    dia = "AND PVA.SEXTA = 'T'";
                    break;
                case DayOfWeek.Monday:
                    dia = "AND PVA.SEGUNDA = 'T'";
                    break;
                case DayOfWeek.Saturday:
                    dia = "AND PVA.SABADO = 'T'";
                    break;
                case DayOfWeek.Sunday:
                    dia = "AND PVA.DOMINGO = 'T'";
                    break;
                case DayOfWeek.Thursday:
                    dia = "AND PVA.QUINTA = 'T'";
                    break;
                case DayOfWeek.Tuesday:
                    dia = "AND PVA.TERCA = 'T'";
                    break;
                case DayOfWeek.Wednesday:
                    dia = "AND PVA.QUARTA = 'T'";
                    break;
            }
            return dia;
        }

        private List<GridSetoresContestacao> CarregarGridContestacao(List<SetorPermissaoUsuario> resultado, DateTime data)
        {
            // This list receives one grid line per sector before the final filters run.
            List<GridSetoresContestacao> lista = new List<GridSetoresContestacao>();

            // This is only reached with a non-empty list, so FirstOrDefault is never null here.
            // The company of the first row is taken to apply to all rows.
            var configuracao = CarregarConfiguracaoEmpresa(resultado.FirstOrDefault().CodigoEmpresa);

            // With no company configuration, point-based disputes are off. Ties between several
            // live rows are then resolved in favour of rows flagged `SIM`.
            bool contestacaoPontos = configuracao != null ? configuracao.TipoContestacaoSetor == TipoContestacaoSetor.PontoPacman : false;

            // The query returns one row per vehicle and sector. Grouping by sector gives one grid
            // line per sector, with the vehicles listed inside it.
            var setores = resultado.GroupBy(x => x.CodigoSetor).ToList();

            // `x.ToList()` is built separately for the status and the responsible person. Both
            // receive the same rows in the same order, so they resolve to the same row.
            setores.ForEach(x =>
            {
                var contestacao = GetContestacao(x.ToList(), contestacaoPontos);

                var responsavel = GetResponsavel(x.ToList(), contestacaoPontos);

                // Sector-level fields come from the group's first row. `VeiculoContestacao`
                // removes duplicate vehicle names, so rows for vehicles A, B and A give "A,B".
                // `VeiculosSituacao` keeps one entry per row, duplicates included, and stays a
                // deferred projection over the group.
                var setor = new GridSetoresContestacao()
                {
                    CodigoSetor = x.Key,
                    CodigoOperacao = x.FirstOrDefault().CodigoOperacao,
                    CodigoGrupoSetor = x.FirstOrDefault().CodigoGrupoSetor,
                    Agenda = x.FirstOrDefault().Agenda,
                    MacroSetor = x.FirstOrDefault().MacroSetor,
                    Setor = x.FirstOrDefault().Setor,
                    Operacao = x.FirstOrDefault().Operacao,
                    Data = data,
                    VeiculoContestacao = string.Join(",", x.Select(v => v.Veiculo).Distinct()),
                    Contestacao = contestacao,
                    Responsavel = responsavel,
                    SituacaoSetor = GetSituacaoSetor(x),
                    VeiculosSituacao = x.Select(v => new VeiculoSituacao(v.CodigoVeiculo, v.Situacao, v.Controle)),
                    Inconformidade = x.FirstOrDefault().Inconformidade
                };
                // Lines are added in the order `GroupBy` first meets each sector in the query
                // result.
                lista.Add(setor);
            });

            // The lines that pass the percentage and history steps are copied here. The original
            // list is not filtered in place.
            List<GridSetoresContestacao> result = new List<GridSetoresContestacao>();

            // Percentages are loaded once for the whole date and looked up per sector below,
            // instead of one query per sector.
            var porcentagens = CarregarPorcentagemSetores(data);

            // One sector and group pair is sent per grid line. `CarregarSetorGrupoSetorHistorico`
            // removes duplicate codes, queries in batches of 1500, and returns an empty list when
            // it fails. In that case no sector finds history, and every sector passes the check
            // below.
            var historicos = CarregarSetorGrupoSetorHistorico(
                lista.Select(x => new SetorEvento()
                {
                    CodigoGrupoSetor = x.CodigoGrupoSetor,
                    CodigoSetor = x.CodigoSetor
                })
            );

            // Each line gets its percentage first, so sectors dropped by the history check have
            // still been given one.
            lista.ForEach(setor =>
            {
                // A sector with no entry in the percentages, or a null percentage list, shows 0.
                setor.Porcentagem = porcentagens?.FirstOrDefault(x => x.Setor.Codigo == setor.CodigoSetor)?.Porcentagem ?? 0;

                // This is a deferred filter over the loaded history. It runs again in `Any` and
                // inside `VerificarSeSetorPodeSerExibido`, but always against the same in-memory
                // list.
                var historico = historicos.Where(x => x.CodigoSetor == setor.CodigoSetor && x.CodigoGrupo == setor.CodigoGrupoSetor);

                // A sector with no history for its sector/group pair is always shown. Otherwise
                // the history decides.
                if (!historico.Any() || VerificarSeSetorPodeSerExibido(historico, data))
                    result.Add(setor);
            });

            // The schedule-specific filter runs last, after the percentage and history filters.
            return VerificaSetoresContestacaoAgendaEspecificaSetores(result.Where(x => x != null)).ToList();
        }

        /// <summary>
        /// Ativo outranks Executado, and Executado outranks everything else. With no active or
        /// executed vehicle, the sector stays Aguardando.
        /// </summary>
        private TipoSituacaoSetor GetSituacaoSetor(IGrouping<int, SetorPermissaoUsuario> veiculosSetores)
        {
            // A sector whose vehicles are all in other situations, such as waiting or
            // discontinued, keeps this default.
            TipoSituacaoSetor situacaoSetor = TipoSituacaoSetor.Aguardando;

            // For example, vehicles in situations Executado and Ativo give Ativo, and vehicles in
            // Executado and Aguardando give Executado.
            bool existeSetorAtivo = veiculosSetores.Any(x => x.Situacao == TipoSituacaoSetor.Ativo);

            bool existeSetorExecutado = veiculosSetores.Any(x => x.Situacao == TipoSituacaoSetor.Executado);

            if (existeSetorAtivo)
                situacaoSetor = TipoSituacaoSetor.Ativo;
            else if (existeSetorExecutado)
                situacaoSetor = TipoSituacaoSetor.Executado;

            return situacaoSetor;
        }

        /// <summary>
        /// When every row is Descontinuado, the sector is Descontinuado. When exactly one row is
        /// not, the first row's status is used. Otherwise the pacman rule picks the status.
        /// </summary>
        private StatusContestacao GetContestacao(List<SetorPermissaoUsuario> itens, bool contestacaoPontos)
        {
            // There are four overloads named `GetContestacao`, selected by argument types: rows
            // with a `bool`, rows with a `TiposLogicos`, disputes with an `int` company code, and
            // disputes with a `TiposLogicos`. For example, three rows where two are not
            // Descontinuado go on to the pacman rule.
            return itens.Any(y => y.Contestacao != StatusContestacao.Descontinuado) ? GetContestacaoItens(itens, contestacaoPontos) : StatusContestacao.Descontinuado;
        }

        private StatusContestacao GetContestacaoItens(List<SetorPermissaoUsuario> itens, bool contestacaoPontos)
        {
            // The count is taken over rows that are not Descontinuado. When it is exactly one, the
            // status is read from the list's first row, not from the row that was counted.
            return itens.Count(y => y.Contestacao != StatusContestacao.Descontinuado) == 1 ?
                itens.FirstOrDefault().Contestacao : GetContestacaoPontoPacman(itens, contestacaoPontos);
        }

        /// <summary>
        /// With point-based (PontoPacman) disputes, rows marked NAO are preferred. Otherwise rows
        /// marked SIM are preferred.
        /// </summary>
        private StatusContestacao GetContestacaoPontoPacman(List<SetorPermissaoUsuario> itens, bool contestacaoPontos)
        {
            // This maps the company setting to the preferred flag: `NAO` when disputes are
            // point-based (PontoPacman), `SIM` otherwise. It then delegates to the flag-based
            // overload for rows.
            return GetContestacao(itens, contestacaoPontos ? TiposLogicos.NAO : TiposLogicos.SIM);
        }

        /// <summary>
        /// The first row matching the preferred flag wins. If none match, the first row with the
        /// other flag is used.
        /// </summary>
        private StatusContestacao GetContestacao(List<SetorPermissaoUsuario> itens, TiposLogicos pacmans)
        {
            // For example, with `NAO` preferred and rows [SIM: status A, NAO: status B, NAO:
            // status C], the first `NAO` row wins and the result is B.
            return itens.Any(y => y.ContestacaoPacmans == pacmans) ?
                itens.FirstOrDefault(y => y.ContestacaoPacmans == pacmans).Contestacao :
                itens.FirstOrDefault(y => y.ContestacaoPacmans != pacmans).Contestacao;
        }

        /// <summary>
        /// A single dispute decides directly. Several disputes are resolved through the company's
        /// dispute type.
        /// </summary>
        private StatusContestacao GetContestacao(List<Contestacao> contestacaoSetor, int codigoEmpresa)
        {
            // Only a list of exactly one dispute skips the company lookup. Two or more disputes
            // always cost a configuration query.
            return contestacaoSetor.Count == 1 ?
                contestacaoSetor.First().StatusContestacao :
                GetContestacaoSetor(contestacaoSetor, codigoEmpresa);
        }

        private StatusContestacao GetContestacaoSetor(List<Contestacao> contestacaoSetor, int codigoEmpresa)
        {
            // The configuration is read again for each call, because this path receives only the
            // company code, not a precomputed flag.
            var configuracao = CarregarConfiguracaoEmpresa(codigoEmpresa);

            // Without configuration the flag is false, which selects `SIM` below, the same default
            // as the grid path.
            bool contestacaoPontos = configuracao != null ? configuracao.TipoContestacaoSetor == TipoContestacaoSetor.PontoPacman : false;

            return contestacaoPontos ? GetContestacao(contestacaoSetor, TiposLogicos.NAO) : GetContestacao(contestacaoSetor, TiposLogicos.SIM);
        }

        /// <summary>
        /// With no dispute matching the preferred flag, the first dispute is used. This throws if
        /// the list is empty.
        /// </summary>
        private StatusContestacao GetContestacao(List<Contestacao> contestacaoSetor, TiposLogicos pacmans)
        {
            // The first dispute in list order with the preferred flag wins. For example, with
            // `SIM` preferred and disputes [NAO: X, SIM: Y], the result is Y.
            Contestacao contestacao = contestacaoSetor.FirstOrDefault(x => x.Pacmans == pacmans);

            if (contestacao != null)
                return contestacao.StatusContestacao;
            else
                return contestacaoSetor.First().StatusContestacao;
        }

        /// <summary>
        /// This mirrors GetContestacao, so the responsible person is chosen from the same row as
        /// the status. It is empty when all rows are discontinued.
        /// </summary>
        private string GetResponsavel(List<SetorPermissaoUsuario> itens, bool contestacaoPontos)
        {
            // Same gate as `GetContestacao`: when every row is Descontinuado, the responsible
            // person is the empty string rather than null.
            return itens.Any(y => y.Contestacao != StatusContestacao.Descontinuado) ? GetResponsavelItens(itens, contestacaoPontos) : string.Empty;
        }

        private string GetResponsavelItens(List<SetorPermissaoUsuario> itens, bool contestacaoPontos)
        {
            // When exactly one row is not Descontinuado, the responsible person is read from the
            // list's first row, the same row that `GetContestacaoItens` reads.
            return itens.Count(y => y.Contestacao != StatusContestacao.Descontinuado) == 1 ?
                itens.FirstOrDefault().Responsavel : GetResponsavelPontoPacman(itens, contestacaoPontos);
        }

        private string GetResponsavelPontoPacman(List<SetorPermissaoUsuario> itens, bool contestacaoPontos)
        {
            // The flag choice is the same as in `GetContestacaoPontoPacman`, so the person and the
            // status come from the same preferred row.
            return GetResponsavel(itens, contestacaoPontos ? TiposLogicos.NAO : TiposLogicos.SIM);
        }

        private string GetResponsavel(List<SetorPermissaoUsuario> itens, TiposLogicos pacmans)
        {
            // The tie-break matches the rows overload of `GetContestacao`: the first row with the
            // preferred flag, otherwise the first row with the other flag.
            return itens.Any(y => y.ContestacaoPacmans == pacmans) ?
                itens.FirstOrDefault(y => y.ContestacaoPacmans == pacmans).Responsavel :
                itens.FirstOrDefault(y => y.ContestacaoPacmans != pacmans).Responsavel;
        }
    

        #region Membros de ISetoresConsultaServicoDados carregados do banco

        /// <summary>
        /// Without a cache of its own, this reloads the sector with its areas and coordinates.
        /// </summary>
        public Setor AtualizarCacheCoordenadasSetor(int codigoSetor)
        {
            // The per-sector loader can return more than one sector. This takes the first without
            // checking its code, unlike `CarregarSetor`.
            return CarregarSetoresAreasECoordenadasPorCodigoSetor(codigoSetor).FirstOrDefault();
        }

        public Setor CarregarSetor(int codigoSetor)
        {
            // This also filters on the code, so it returns null when no loaded sector has exactly
            // `codigoSetor`.
            return CarregarSetoresAreasECoordenadasPorCodigoSetor(codigoSetor).FirstOrDefault(x => x != null && x.Codigo == codigoSetor);
        }

        public IEnumerable<Setor> CarregarSetoresAreasECoordenadasPorUsuario(int codigoUsuario)
        {
            // The codes are materialized once, so `Contains` below checks a list instead of
            // re-running the lookup for each sector.
            List<int> codigos = CarregarCodigosSetoresPorUsuario(codigoUsuario).ToList();

            // Every sector with all of its coordinates is loaded on each call and then filtered in
            // memory to the user's codes.
            return CarregarSetoresAreasECoordenadas().Where(s => codigos.Contains(s.Codigo)).ToList();
        }

        /// <summary>
        /// The sectors reachable through the user's sector groups, without their areas.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresPorCodigoUsuario(int codigoUsuario)
        {
            List<int> codigos = CarregarCodigosSetoresPorUsuario(codigoUsuario).ToList();

            // With no codes, the method returns early and skips the sector query.
            if (!codigos.Any())
                return new List<Setor>();

            return _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarSetores(codigos)).ToList();
        }

        /// <summary>
        /// The planned sector rows of one sector for the given day, with percentage and drivers as
        /// in CarregarSetoresPlanejado.
        /// </summary>
        public IEnumerable<SetorEvento> CarregarSetoresPlanejadoPorCodigo(int codigoSetor, DateTime dataExecucao)
        {
            // `Date` drops the time, so any time on the given day selects the same planned rows.
            // The same day value is passed on to the update step.
            var data = dataExecucao.Date;
            // All planned rows of the day are loaded, and the filter by sector code runs in
            // memory. The result may hold several rows for one sector, one per vehicle.
            var resultado = CarregarSetoresPlanejados(data).Where(x => x.CodigoSetor == codigoSetor).ToList();

            AtualizarCumprimentoSetorEMotoristas(resultado, data);

            return resultado;
        }

        public VeiculoAtualizado CarregarVeiculoAtualizadoUltimaPosicaoStatus(int codigoVeiculo)
        {
            // These three sources are joined below. The vehicle filter is applied to the periodic
            // positions before the joins.
            var vd = _servicoBD.CarregarTodos<VeiculoDispositivoPeriodico>().AsQueryable();
            var rp = _servicoBD.CarregarTodos<RastreamentoPeriodico>().AsQueryable();
            var disp = _servicoBD.CarregarTodos<Dispositivos>().AsQueryable();

            // Same joins as CarregarVeiculosAtualizadosUltimaPosicaoStatus, limited to one vehicle.
            return rp.Where(p => p.CodigoVeiculo == codigoVeiculo)
                .Join(vd, p => p.Codigo, v => v.CodigoUltimoPeriodico, (p, v) => new { p, v })
                .Join(disp, h => h.p.CodigoDispositivo, d => d.Codigo,
                (h, d) => new VeiculoAtualizado
                {
                    CodigoVeiculoDispositivo = h.v.CodigoVeiculoDispositivo,
                    CodigoVeiculo = h.p.CodigoVeiculo,
                    CodigoDispositivo = h.p.CodigoDispositivo,
                    DataHora = h.p.DataHora,
                    Latitude = h.p.Latitude,
                    Longitude = h.p.Longitude,
                    Parado = h.p.Parado,
                    Velocidade = h.p.Velocidade,
                    Hodometro1 = h.p.Hodometro1,
                    Hodometro2 = h.p.Hodometro2,
                    Horimetro = h.p.Horimetro,
                    StatusIgnicao = d.StatusIgnicao,
                    Conectado = d.Conectado
                })
                .OrderByDescending(x => x.DataHora)
                .FirstOrDefault();
        }

        /// <summary>
        /// The checkpoints of every completion of the sector on that day, with the completion's
        /// own flags. Only active checkpoints are listed.
        /// </summary>
        public IEnumerable<Pacman> CarregarPacmansCumprimento(int codigoSetor, DateTime dtCumprimento)
        {
            // The completion codes are materialized once so the join below can test membership
            // against a list.
            var codigosCumprimento = _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarSetoresCumprimentos(codigoSetor, dtCumprimento))
                .Select(x => x.Codigo).ToList();

            // With no completion for the sector on that day, the method returns an empty list and
            // the pacman tables are never read.
            if (!codigosCumprimento.Any())
                return new List<Pacman>();

            var cumprimentosPacman = _servicoBD.CarregarTodos<SetorCumprimentoPacman>().AsQueryable();
            var rotasPacman = _servicoBD.CarregarTodos<SetorRotaPacman>().AsQueryable();

            // `rota` carries the route navigation of each route point into the result as
            // `SetorRota`. Rows whose route point has an `Ativo` value other than "T" are left
            // out.
            var itens = (from scp in cumprimentosPacman
                         join srp in rotasPacman on scp.CodigoPacman equals srp.Codigo
                         where codigosCumprimento.Contains(scp.CodigoCumprimento) && srp.Ativo.Equals("T")
                         select new { scp, srp, rota = srp.SetorRota }).ToList();

            // `Sequencia` and `OrdemCumprido` default to 0 when null. The list is returned
            // unsorted. `CarregarPlanejamentoVeiculos` sorts it by route and sequence.
            return itens.Select(x => new Pacman
            {
                Codigo = x.srp.Codigo,
                Cumprido = x.scp.Cumprido,
                Latitude = x.srp.Latitude,
                Longitude = x.srp.Longitude,
                CodigoTrecho = x.srp.CodigoTrecho,
                Sequencia = x.srp.Sequencia ?? 0,
                OrdemCumprido = x.scp.OrdemCumprido ?? 0,
                Tipo = x.srp.Tipo,
                Rua = x.srp.Rua,
                TransversalInicio = x.srp.TransversalInicio,
                TransversalFim = x.srp.TransversalFim,
                Raio = x.srp.Raio,
                CodigoRota = x.srp.CodigoRota,
                SetorRota = x.rota,
                Trena = x.scp.Trena,
                TrenaDelta = x.scp.TrenaDelta,
                TrenaDeltaAbs = x.scp.TrenaDeltaAbs,
                DataHora = x.scp.DataHora,
                CodigoSetor = codigoSetor
            }).ToList();
        }

        /// <summary>
        /// The active checkpoints of a completion not yet burned, with the realized sector of the
        /// vehicle in that completion (0 when there is none).
        /// </summary>
        public PacmansRealizado CarregarPacmansNaoCumpridos(int codigoSetorCumprimento, int codigoVeiculo)
        {
            // The realized sector is looked up only to report its code. It does not restrict which
            // pacmans are loaded below.
            var setorRealizado = _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarSetorRealizadoPorSetorCumprimento(codigoSetorCumprimento, codigoVeiculo)).FirstOrDefault();

            var cumprimentosPacman = _servicoBD.CarregarTodos<SetorCumprimentoPacman>().AsQueryable();
            var rotasPacman = _servicoBD.CarregarTodos<SetorRotaPacman>().AsQueryable();

            // Any `Cumprido` value other than "T" counts as not done. This includes other letters,
            // but a null value would fail the `Equals` call.
            var pacmans = (from scp in cumprimentosPacman
                           join srp in rotasPacman on scp.CodigoPacman equals srp.Codigo
                           where scp.CodigoCumprimento == codigoSetorCumprimento && srp.Ativo.Equals("T") && !scp.Cumprido.Equals("T")
                           select new Pacman
                           {
                               Codigo = srp.Codigo,
                               Cumprido = scp.Cumprido,
                               Latitude = srp.Latitude,
                               Longitude = srp.Longitude,
                               CodigoTrecho = srp.CodigoTrecho,
                               Sequencia = srp.Sequencia ?? 0,
                               Tipo = srp.Tipo,
                               Rua = srp.Rua,
                               TransversalInicio = srp.TransversalInicio,
                               TransversalFim = srp.TransversalFim,
                               CodigoRota = srp.CodigoRota,
                               Raio = srp.Raio
                           }).ToList();

            // For example, points (route 2, seq 1), (1, 5) and (1, 2) are returned as (1, 2), (1,
            // 5), (2, 1).
            return new PacmansRealizado
            {
                CodigoSetorRealizado = setorRealizado?.Codigo ?? 0,
                Pacmans = pacmans.OrderBy(x => x.CodigoRota).ThenBy(x => x.Sequencia).ToList()
            };
        }

        /// <summary>
        /// The checkpoints tied to the pacman nonconformity of the alarm. An alarm without one
        /// gives an empty list.
        /// </summary>
        public IEnumerable<Pacman> CarregaOcorrenciasPacmanPorAlarme(int codigoAlarme)
        {
            // The alarm is loaded by primary key. Its optional pacman nonconformity code decides
            // whether any points are loaded.
            var alarme = _servicoBD.CarregarPorCodigo<VeiculoAlarme>(codigoAlarme);

            if (alarme == null || !alarme.CodigoInconformPacMan.HasValue)
                return new List<Pacman>();

            // From here the code is known to have a value, so `Value` is read once and used in the
            // query.
            var codigoInconformidade = alarme.CodigoInconformPacMan.Value;
            var inconformidadesPacman = _servicoBD.CarregarTodos<SetorInconformidadePacman>().AsQueryable();
            var rotasPacman = _servicoBD.CarregarTodos<SetorRotaPacman>().AsQueryable();

            // Unlike the completion loaders, this keeps inactive route points. `Cumprido` comes
            // from the nonconformity row, and `DataHora` comes from the route point. Sorting runs
            // in memory after the first `ToList`.
            return (from sip in inconformidadesPacman
                    join srp in rotasPacman on sip.CodigoPacman equals srp.Codigo
                    where sip.CodigoInconformidade == codigoInconformidade
                    select new Pacman
                    {
                        Codigo = srp.Codigo,
                        Cumprido = sip.Cumprido,
                        Latitude = srp.Latitude,
                        Longitude = srp.Longitude,
                        CodigoTrecho = srp.CodigoTrecho,
                        Sequencia = srp.Sequencia ?? 0,
                        Tipo = srp.Tipo,
                        Rua = srp.Rua,
                        TransversalInicio = srp.TransversalInicio,
                        TransversalFim = srp.TransversalFim,
                        CodigoRota = srp.CodigoRota,
                        Raio = srp.Raio,
                        DataHora = srp.DataHora
                    }).ToList().OrderBy(x => x.CodigoRota).ThenBy(x => x.Sequencia).ToList();
        }

        /// <summary>
        /// Disputes still waiting for an answer or a validation, of the sectors the user reaches
        /// through his groups in the given operations, grouped by collection day and sector.
        /// </summary>
        public IEnumerable<ContestacaoPendente> CarregarContestacoesPendentes(int codigoUsuario, List<int> listaOperacoes)
        {
            // A null operation list becomes empty. `Contains` then never matches, and no pending
            // dispute is returned.
            var operacoes = listaOperacoes ?? new List<int>();
            // The user's sector groups are the entry point of the join chain below. The other four
            // sources are loaded whole.
            var grupos = _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarUsuarioGrupoSetorPorUsuario(codigoUsuario)).AsQueryable();
            var setoresGrupos = _servicoBD.CarregarTodos<SetorGrupoSetor>().AsQueryable();
            var operacoesSetores = _servicoBD.CarregarTodos<OperacaoSetor>().AsQueryable();
            var setores = _servicoBD.CarregarTodos<Setor>().AsQueryable();
            var contestacoes = _servicoBD.CarregarTodos<Contestacao>().AsQueryable();

            // The join chain is user group, group sector, operation sector, sector, dispute.
            // `Distinct` removes the duplicates that appear when a sector is reached through more
            // than one group.
            var pendentes = (from ugs in grupos
                             join sgs in setoresGrupos on ugs.CodigoGrupo equals sgs.CodigoGrupo
                             join os in operacoesSetores on sgs.CodigoSetorOperacao equals os.Codigo
                             join s in setores on os.CodigoSetor equals s.Codigo
                             join c in contestacoes on s.Codigo equals c.CodigoSetor
                             where operacoes.Contains(os.CodigoOperacao)
                                   && (c.StatusContestacao == StatusContestacao.RotaContestadaAguardandoResposta
                                       || c.StatusContestacao == StatusContestacao.RespondidaAguardandoValidacao)
                             select new { c.Codigo, c.DataColeta, c.StatusContestacao, CodigoSetor = s.Codigo, s.Descricao })
                            .Distinct()
                            .ToList();

            // Days come from the date part of `DataColeta`, in ascending order. For example,
            // disputes 10 and 11 of sector 5, both waiting for an answer on the same day, become
            // one entry with `Quantidade` 2.
            return pendentes
                .GroupBy(x => x.DataColeta.Date)
                .OrderBy(x => x.Key)
                .Select(dia => new ContestacaoPendente
                {
                    Data = dia.Key,
                    Setores = dia.GroupBy(x => new { x.CodigoSetor, x.Descricao, x.StatusContestacao })
                        .Select(s => new SetoresContestacao
                        {
                            Codigo = s.Key.CodigoSetor,
                            Data = dia.Key,
                            Descricao = s.Key.Descricao,
                            StatusContestacao = s.Key.StatusContestacao,
                            Quantidade = s.Select(c => c.Codigo).Distinct().Count()
                        }).ToList()
                }).ToList();
        }

        /// <summary>
        /// The justifications of the company's justification table configured for the sectors
        /// synoptic. Without that configuration the list is empty.
        /// </summary>
        public IEnumerable<Dominio.Comum.ObjetoValor.JustificativaCache> CarregarJustificativa(int codigoEmpresa)
        {
            // Returns the company's justification table setting for the sectors synoptic
            // application, or null when the company lacks it.
            var configuracaoTabela = CarregarConfiguracoesTabela(codigoEmpresa);

            if (configuracaoTabela == null)
                return new List<Dominio.Comum.ObjetoValor.JustificativaCache>();

            // The table's string identifier is turned into the common enum before it is passed to
            // the common service.
            var tabela = configuracaoTabela.Identificador.GetEnumFromString<Dominio.Comum.Enumeradores.TabelasVerticaisConfiguracao>();

            // A null from the common service is replaced with an empty list, so callers never
            // receive null.
            return _servicoComum.CarregarJustificativas(codigoEmpresa, tabela) ?? new List<Dominio.Comum.ObjetoValor.JustificativaCache>();
        }

        /// <summary>
        /// The last entry of the vehicle's session in the sector, taken from the realized sector
        /// of that session. Null when the session has no realized sector or no entry.
        /// </summary>
        public ApontamentosVeiculo CarregarUltimaAtividadeSetor(int codigoVeiculo, int codigoSetor, string sessao)
        {
            // Realized sectors flagged as deleted are skipped. The latest `DataHoraInicio` among
            // the rest is taken.
            var processadoDeletado = ProcessadoFlagSetorRealizado.Deletado.GetEnumDescription();

            var setorRealizado = _servicoBD.CarregarTodos<SetorRealizado>().AsQueryable()
                .Where(sr => sr.CodigoVeiculo == codigoVeiculo && sr.CodigoSetor == codigoSetor && sr.Controle == sessao && sr.Processado != processadoDeletado)
                .OrderByDescending(sr => sr.DataHoraInicio)
                .FirstOrDefault();

            if (setorRealizado == null)
                return null;

            // Entries without a time are dropped. After the ascending sort, `LastOrDefault` is the
            // latest entry, or null when none remain.
            return CarregarApontamentosSetor(setorRealizado.Codigo)
                .Where(x => x.DataHora.HasValue)
                .OrderBy(x => x.DataHora)
                .LastOrDefault();
        }

        /// <summary>
        /// The vehicles that realized the sector on the day, each with its trips. A trip starts at
        /// an IniciarColeta entry and takes the entries up to the next one. Only vehicles of the
        /// company, and of the user's operations when he has any, are listed.
        /// </summary>
        public IEnumerable<VeiculoViagemSetor> CarregarVeiculosViagem(int codigoSetor, int codigoEmpresa, int codigoUsuario, DateTime dataExecucao)
        {
            // Realized sectors whose `Processado` equals this description are filtered out below.
            var processadoDeletado = ProcessadoFlagSetorRealizado.Deletado.GetEnumDescription();
            // When the common service returns null or no vehicles, the vehicle filter below lets
            // every vehicle of the company through.
            var veiculosUsuario = _servicoComum.CarregarVeiculosPorOperacao(codigoUsuario)?
                .SelectMany(x => x.Value).Select(x => x.Codigo).Distinct().ToList();

            // The vehicle is included, and the filters run in memory after loading. The `x.Veiculo
            // != null` check guarantees that `Identificador` and `Placa` can be read when building
            // the result.
            var setoresRealizados = _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarSetoresRealizadosCodigo(codigoSetor, dataExecucao.Date), x => x.Veiculo)
                .Where(x => x.Processado != processadoDeletado && x.Veiculo != null && x.Veiculo.CodigoEmpresa == codigoEmpresa
                            && (veiculosUsuario == null || !veiculosUsuario.Any() || veiculosUsuario.Contains(x.Veiculo.Codigo)))
                .OrderBy(x => x.CodigoVeiculo).ThenBy(x => x.DataHoraInicio)
                .ToList();

            // The sector description is copied onto every entry and result. When the sector is
            // missing, the description is null.
            var setor = _servicoBD.CarregarPorCodigo<Setor>(codigoSetor);
            var resultado = new List<VeiculoViagemSetor>();

            foreach (var setorRealizado in setoresRealizados)
            {
                // The query is parameterized and asks only for start and finish entries of the
                // vehicle's session. The ordering by time, then code, is what makes the trip
                // numbering below correct.
                var apontamentos = _repositoryDapper.GetList<VeiculoApontamento>(
                    @"SELECT DISTINCT TR.CODIGOVEICULO, TR.CODIGO CARREGARCODIGOSAPONTAMENTO, TR.SESSAO CONTROLE, TR.DATAHORA DATAAPONTAMENTO, FT.POSICAO_VETOR POSICAOVETOR
                        FROM TABELAS_REPOSITORIO TR
                        JOIN TABELAS_REPOSITORIO_CAMPOS TRC ON TRC.CODIGO_TABELAS_REPOSITORIO = TR.CODIGO
                        JOIN MACROS_ARVORE MA ON MA.CODIGO = TRC.CODIGO_MACROS_VALORVALIDO
                        JOIN FLAGS_STATUS FS ON FS.CODIGO_STATUS = MA.STATUS
                        JOIN FLAGS_TECNOLOGIA FT ON FT.CODIGO = FS.CODIGO_FLAG
                        WHERE TR.CODIGOVEICULO = @codigoVeiculo AND TR.SESSAO = @sessao
                          AND FT.POSICAO_VETOR IN (@iniciarColeta, @finalizarColeta)
                        ORDER BY TR.DATAHORA, TR.CODIGO",
                    new
                    {
                        codigoVeiculo = setorRealizado.CodigoVeiculo.GetValueOrDefault(),
                        sessao = setorRealizado.Controle,
                        iniciarColeta = (int)Contexto.Setores.Tipos.ApontamentoFlagPosicaoVetor.FlagValorValido.IniciarColeta,
                        finalizarColeta = (int)Contexto.Setores.Tipos.ApontamentoFlagPosicaoVetor.FlagValorValido.FinalizarColeta
                    }, true)?.ToList() ?? new List<VeiculoApontamento>();

                // Each entry is tagged with its realized sector and sector, so the trips built
                // next carry them.
                apontamentos.ForEach(x =>
                {
                    x.CodigoSetorRealzado = setorRealizado.Codigo;
                    x.CodigoSetor = setorRealizado.CodigoSetor;
                    x.Setor = setor?.Descricao;
                });

                // Each start entry opens a new trip; entries before the first start form trip 0.
                int viagem = 0;
                // For example, entries [finish, start, finish, start] get trip numbers 0, 1, 1, 2.
                // The counter changes inside `Select`, which `GroupBy` enumerates once in order.
                // Each group is then passed to `GetViagem`.
                var viagens = apontamentos
                    .Select(x => new Tuple<int, VeiculoApontamento>(
                        x.Posicaovetor == (int)Contexto.Setores.Tipos.ApontamentoFlagPosicaoVetor.FlagValorValido.IniciarColeta ? ++viagem : viagem, x))
                    .GroupBy(x => x.Item1)
                    .Select(GetViagem)
                    .ToList();

                // There is one result per realized sector, so a vehicle with two sessions that day
                // appears twice.
                resultado.Add(new VeiculoViagemSetor
                {
                    CodigoVeiculo = setorRealizado.CodigoVeiculo.GetValueOrDefault(),
                    Identificador = setorRealizado.Veiculo.Identificador,
                    Placa = setorRealizado.Veiculo.Placa,
                    CodigoSetorRealizado = setorRealizado.Codigo,
                    CodigoSetor = setorRealizado.CodigoSetor,
                    Setor = setor?.Descricao,
                    Controle = setorRealizado.Controle,
                    Viagens = viagens
                });
            }

            return resultado;
        }

        /// <summary>
        /// Same composition as the cache service's planning detail, read from the database.
        /// </summary>
        public DetalheSetor CarregarDetalhesPlanejamentoSetor(int? codigoSetor, DateTime data, int codigoEmpresa)
        {
            // Without a sector code, the sector, the pacmans, the percentage and the selected
            // planned row all stay null. The realized sectors are still loaded with the null code.
            Setor setor = codigoSetor.HasValue ? CarregarSetor(codigoSetor.Value) : null;
            List<Pacman> pacmans = codigoSetor.HasValue ? CarregarPacmansCumprimento(codigoSetor.Value, data).ToList() : null;
            // The realized sectors are filtered in memory to vehicles of the given company.
            List<SetorRealizadoMotorista> setoresRealizado = CarregarSetorRealizadoPlanejamento(codigoSetor, data)?.Where(x => x.Veiculo.CodigoEmpresa == codigoEmpresa).ToList();
            SetorPorcentagem porcentagem = codigoSetor.HasValue ? CarregarPorcentagemSetor(codigoSetor.Value, data) : null;

            setoresRealizado?.ForEach(item =>
            {
                // Each trip gets its vehicle's track between its start and end. A missing start or
                // end falls back to the current time, so an open trip runs up to now.
                foreach (SetoresColeta col in item.SetoresColeta)
                {
                    if (item.CodigoVeiculo.HasValue)
                        col.RastreamentoHistorico = CarregarContextosAlarmesGenericos(item.CodigoVeiculo.Value, col.DataHoraInicio ?? DateTime.Now, col.DataHoraFim ?? DateTime.Now).OrderBy(x => x.DataHoraGMT).ToList();

                    // One colour entry is added per trip, keyed by realized sector and trip code,
                    // in trip order.
                    item.CoresViagem.Add(new Contexto.Setores.Objetos.CorViagem { CodigoSetor = col.CodigoSetorRealizado, CodigoViagem = col.Codigo });
                }
                // Clearing the vehicle's link back to the realized sector breaks the reference
                // cycle before the result is returned.
                item.Veiculo.SetorRealizado = null;
                // A missing vehicle code becomes 0 when drivers are looked up for the session.
                item.Motorista = CarregarMotoristasSetor(item.CodigoVeiculo.GetValueOrDefault(), item.Controle);
            });

            return new DetalheSetor
            {
                Pacmans = pacmans,
                Setor = setor,
                SetoresRealizado = setoresRealizado,
                Porcentagem = porcentagem != null ? Math.Round(porcentagem.Porcentagem, 2) : 0,
                SetorSelecionado = codigoSetor.HasValue ? GetSetorSelecionado(CarregarSetoresPlanejadoPorCodigo(codigoSetor.Value, data).ToList()) : null
            };
        }

        /// <summary>
        /// The first planned row, with the situation of the whole sector: active wins over
        /// executed, and executed over waiting.
        /// </summary>
        private SetorEvento GetSetorSelecionado(List<SetorEvento> setores)
        {
            // The first planned row is reused as the selection. Its `Situacao` is overwritten in
            // place, so the same object inside the list changes as well.
            var setor = setores.FirstOrDefault();

            if (setor != null)
            {
                // For example, rows in situations Aguardando and Executado give Executado. Any
                // Ativo row gives Ativo.
                var situacao = setores.Any(x => x.Situacao == TipoSituacaoSetor.Ativo.Descricao()) ? TipoSituacaoSetor.Ativo
                    : setores.Any(x => x.Situacao == TipoSituacaoSetor.Executado.Descricao()) ? TipoSituacaoSetor.Executado
                    : TipoSituacaoSetor.Aguardando;

                setor.Situacao = situacao.Descricao();
            }

            return setor;
        }

        /// <summary>
        /// The realized sectors of the day with their track and drivers, the checkpoints (the day's
        /// completion or, without one, the planned routes) and the complete routes.
        /// </summary>
        public DetalheSetor CarregarPlanejamentoVeiculos(int codigoSetor, DateTime dtCumprimento)
        {
            // This relies on the `SetorRealizado` to `SetorRealizadoMotorista` map registered in
            // the constructor.
            List<SetorRealizadoMotorista> setoresRealizado = CarregarSetorRealizado(codigoSetor, dtCumprimento).MapearListaPara<SetorRealizadoMotorista>().ToList();

            // The completion's points are used when they exist. Otherwise `CarregarPacmans`
            // supplies the sector's route points.
            IEnumerable<Pacman> pacmans = CarregarPacmansCumprimento(codigoSetor, dtCumprimento);
            if (pacmans == null || !pacmans.Any())
                pacmans = CarregarPacmans(codigoSetor);

            // The occurrence of that sector and day carries the justifications shown on the
            // points. When there is none, the points stay unjustified.
            Ocorrencia ocorrencia = CarregarOcorrenciasPacman(codigoSetor, dtCumprimento);
            // The updates land on the pacman objects themselves. `CarregarPacmansCumprimento`
            // returns a `List`, so its objects are the ones returned.
            pacmans.ToList().ForEach(p =>
            {
                // The occurrence entry is matched by `CodigoTrecho` against the pacman's own
                // `Codigo`. The first match wins.
                var j = ocorrencia?.OcorrenciaPacmans?.FirstOrDefault(x => x.CodigoTrecho == p.Codigo);

                if (j != null)
                {
                    // A null justification code gives a null string rather than an empty one.
                    p.JustificativaTrechoSelecionada = j.CodigoJustificativaTabVertical?.ToString();
                    p.DescricaoJustObservacao = j.DescricaoJustificativa;
                    p.Observacao = j.Observacao;
                }
            });

            setoresRealizado.ForEach(item =>
            {
                foreach (SetoresColeta col in item.SetoresColeta)
                {
                    if (item.CodigoVeiculo.HasValue)
                        col.RastreamentoHistorico = CarregarContextosAlarmesGenericos(item.CodigoVeiculo.Value, col.DataHoraInicio ?? DateTime.Now, col.DataHoraFim ?? DateTime.Now).OrderBy(x => x.DataHoraGMT).ToList();
                }
                // This clears the vehicle's back-reference, as in the planning detail, so the
                // graph has no cycle.
                item.Veiculo.SetorRealizado = null;
            });

            return new DetalheSetor
            {
                Pacmans = pacmans?.OrderBy(x => x.SetorRota?.Codigo ?? x.CodigoRota).ThenBy(x => x.Sequencia).ToList(),
                Setor = CarregarSetor(codigoSetor),
                SetoresRealizado = setoresRealizado,
                RotasCompletas = CarregarRotaCompleta(codigoSetor, dtCumprimento)
            };
        }

        /// <summary>
        /// Each realized sector of the day with the vehicle's track over its manual sheet period
        /// (or its own period) and its drivers.
        /// </summary>
        public IEnumerable<RotaCompletaSetor> CarregarRotaCompleta(int codigoSetor, DateTime data)
        {
            // This relies on the `SetorRealizado` to `RotaCompletaSetor` map registered in the
            // constructor.
            List<RotaCompletaSetor> listaRetorno = CarregarSetorRealizado(codigoSetor, data).MapearListaPara<RotaCompletaSetor>().ToList();

            // Realized sectors without a vehicle code stay in the list but get no track, colour or
            // drivers.
            foreach (RotaCompletaSetor item in listaRetorno.Where(x => x.CodigoVeiculo.HasValue))
            {
                SetorManual setorManual = item.SetoresManuais?.FirstOrDefault();
                // For example, with no manual sheet, a start at 08:00 and no end, the track covers
                // 08:00 to now.
                DateTime dtStart = setorManual?.DataHoraInicio ?? item.DataHoraInicio ?? DateTime.Now;
                DateTime dtEnd = setorManual?.DataHoraFim ?? item.DataHoraFim ?? DateTime.Now;

                // The track is mapped to `Historico` and then sorted by `DataHoraGMT`.
                item.RastreamentoHistorico = CarregarContextosAlarmesGenericos(item.CodigoVeiculo.Value, dtStart, dtEnd).MapearListaPara<Historico>().OrderBy(x => x.DataHoraGMT).ToList();
                item.CorSetorRealizado = new Contexto.Setores.Objetos.CorViagem { CodigoSetor = item.Codigo };
                if (item.Veiculo != null)
                    item.Veiculo.SetorRealizado = null;
                // Drivers are looked up for each realized sector's vehicle and session, one call
                // per item.
                item.Motorista = CarregarMotoristasSetor(item.CodigoVeiculo.Value, item.Controle);
            }

            return listaRetorno;
        }

        /// <summary>
        /// Per realized sector of the day, the vehicle, its type and each trip with its track.
        /// </summary>
        public IEnumerable<HistoricoVeiculo> CarregarHistoricoPorSetor(int codigoSetor, DateTime data)
        {
            var historicoPlanejado = new List<HistoricoVeiculo>();

            // Only realized sectors with a vehicle code produce an entry.
            foreach (SetorRealizado item in CarregarSetorRealizado(codigoSetor, data).Where(x => x.CodigoVeiculo.HasValue))
            {
                var setoresColeta = item.SetoresColeta.Select(col =>
                {
                    // This relies on the `SetoresColeta` to `SetorColetaHistorico` map registered
                    // in the constructor.
                    var coleta = col.MapearPara<SetorColetaHistorico>();
                    // Each trip gets its own track. Open ends fall back to the current time, as in
                    // the planning loaders.
                    coleta.Historico = CarregarContextosAlarmesGenericos(item.CodigoVeiculo.Value, col.DataHoraInicio ?? DateTime.Now, col.DataHoraFim ?? DateTime.Now)
                        .OrderBy(x => x.DataHoraGMT).MapearListaPara<Historico>().ToList();
                    return coleta;
                }).ToList();

                // The vehicle type is loaded once per realized sector, so a vehicle with two
                // sessions is looked up twice.
                TipoVeiculo tipoVeiculo = CarregarTipoVeiculoPorVeiculo(item.CodigoVeiculo.Value);
                historicoPlanejado.Add(new HistoricoVeiculo { CodigoVeiculo = item.CodigoVeiculo.Value, SetorColeta = setoresColeta, CodigoTipoVeiculo = tipoVeiculo.Codigo });
            }

            return historicoPlanejado;
        }

        #endregion

        #region Carregamentos auxiliares

        /// <summary>
        /// Realized sectors of the day that belong to no planned sector (sector 0), in the shape of
        /// the planned rows.
        /// </summary>
        private List<SetorEvento> CarregarSetoresInexistentes(DateTime dataAtual)
        {
            // Sector code 0 marks realized sectors outside any plan. The session and the status
            // come from the active sector when one exists, otherwise from the realized sector.
            // Without a status, the operation code becomes 0.
            var sql = @"SELECT SR.CODIGOVEICULO, V.CODIGOTIPO CODIGOTIPOVEICULO, V.PLACA, V.IDENTIFICADOR VEICULO, V.CODIGOEMPRESA,
                            CASE WHEN (SA.CONTROLE IS NULL) THEN SR.CONTROLE ELSE SA.CONTROLE END CONTROLE,
                            SR.DATA_EXECUCAO DATAEXECUCAO, SR.DATAHORA_INICIO DATAINICIOATIVIDADE,
                            OSS.CODIGO CODIGOATIVIDADE, OSS.DESCRICAO ATIVIDADE, OSS.COR ATIVIDADECOR, OSS.NIVEL_STATUS NIVELSTATUS,
                            CASE WHEN (OSS.CODIGOOPERACAO IS NULL) THEN 0 ELSE OSS.CODIGOOPERACAO END CODIGOOPERACAO
                        FROM SETORES_REALIZADOS SR
                        JOIN VEICULOS V ON V.CODIGO = SR.CODIGOVEICULO
                        LEFT JOIN SETORES_ATIVOS SA ON SA.CODIGOSETOR_REALIZADO = SR.CODIGO
                        LEFT JOIN OPERACOES_STATUS_SETORES OSS ON OSS.CODIGO = CASE WHEN (SA.CODIGOSTATUS IS NULL) THEN SR.CODIGOSTATUS ELSE SA.CODIGOSTATUS END
                        WHERE SR.CODIGOSETOR = 0 AND SR.DATA_EXECUCAO = @data AND SR.PROCESSADO <> @processado";

            // The query is parameterized by day and flag. Rows whose `PROCESSADO` equals the
            // `FinalizadaPorHoraMaxima` description are left out.
            var setores = _repositoryDapper.GetList<SetorEvento>(sql, new { data = dataAtual.Date, processado = ProcessadoFlagSetorRealizado.FinalizadaPorHoraMaxima.Descricao() }, true)?.ToList() ?? new List<SetorEvento>();

            // Each row is relabelled in place, so the returned list holds the same objects.
            setores.ForEach(setor => PreencherSetorInexistente(setor));

            return setores;
        }

        private void PreencherSetorInexistente(SetorEvento setor)
        {
            // The Inexistente description fills the sector, macro sector and situation labels
            // alike.
            var inexistente = TipoSituacaoSetor.Inexistente.Descricao();

            setor.CodigoSetor = 0;
            setor.Setor = inexistente;
            setor.MacroSetor = inexistente;
            setor.Situacao = inexistente;
            setor.StatusAbertura = (int)TipoStatusAbertura.Inexistente;
            // The activity colour falls back to white and the status level to 0 only when the
            // query returned null.
            setor.AtividadeCor = setor.AtividadeCor ?? CorBranca;
            setor.NivelStatus = setor.NivelStatus ?? 0;
        }

        /// <summary>
        /// Grid rows of the day's realized sectors that belong to no planned sector, with the
        /// vehicle's last position as in the planned grid.
        /// </summary>
        private List<GridSetores> CarregarSetoresInexistentesGrid(DateTime data)
        {
            // This adds the vehicle's last position to the columns of
            // `CarregarSetoresInexistentes`. Latitude and longitude become 0 when no periodic row
            // joins, and the address is `UF->CIDADE->ENDERECO`.
            var sql = @"SELECT SR.CODIGOVEICULO, V.CODIGOTIPO CODIGOTIPOVEICULO, V.PLACA, V.IDENTIFICADOR VEICULO, V.CODIGOEMPRESA,
                            CASE WHEN (SA.CONTROLE IS NULL) THEN SR.CONTROLE ELSE SA.CONTROLE END CONTROLE,
                            SR.DATA_EXECUCAO DATAEXECUCAO, SR.DATAHORA_INICIO DATAINICIOATIVIDADE,
                            OSS.CODIGO CODIGOATIVIDADE, OSS.DESCRICAO ATIVIDADE, OSS.COR ATIVIDADECOR, OSS.NIVEL_STATUS NIVELSTATUS,
                            CASE WHEN (OSS.CODIGOOPERACAO IS NULL) THEN 0 ELSE OSS.CODIGOOPERACAO END CODIGOOPERACAO,
                            RP.UF || '->' || RP.CIDADE || '->' || RP.ENDERECO LOGRADOURO,
                            RP.DATAHORA ULTIMOPERIODICO, RP.VELOCIDADE,
                            CASE WHEN (RP.CODIGO IS NOT NULL) THEN RP.LATITUDE ELSE 0 END LATITUDE,
                            CASE WHEN (RP.CODIGO IS NOT NULL) THEN RP.LONGITUDE ELSE 0 END LONGITUDE,
                            D.STATUS_IGNICAO IGNICAO, D.CONECTADO, SR.INCONFORMIDADE_TRENA INCONFORMIDADETRENA
                        FROM SETORES_REALIZADOS SR
                        JOIN VEICULOS V ON V.CODIGO = SR.CODIGOVEICULO
                        LEFT JOIN SETORES_ATIVOS SA ON SA.CODIGOSETOR_REALIZADO = SR.CODIGO
                        LEFT JOIN OPERACOES_STATUS_SETORES OSS ON OSS.CODIGO = CASE WHEN (SA.CODIGOSTATUS IS NULL) THEN SR.CODIGOSTATUS ELSE SA.CODIGOSTATUS END
                        LEFT JOIN VEICULOS_DISPOSITIVOS VD ON SR.CODIGOVEICULO = VD.CODIGOVEICULO AND VD.REMOVIDO = 'F' AND VD.CODIGOAVLS = 0
                        LEFT JOIN DISPOSITIVOS D ON VD.CODIGODISPOSITIVO = D.CODIGO AND D.APAGADO = 'F'
                        LEFT JOIN VEICULOSDISPOSITIVOS_PERIODICO VDP ON VD.CODIGO = VDP.CODIGOVEICULODISPOSITIVO
                        LEFT JOIN RASTREAMENTO_PERIODICO RP ON VDP.CODIGOULTIMOPERIODICO = RP.CODIGO
                        WHERE SR.CODIGOSETOR = 0 AND SR.DATA_EXECUCAO = @data AND SR.PROCESSADO <> @processado";

            // Rows whose `PROCESSADO` equals the `RealizadaSemControleEspecifico` description are
            // left out.
            var setores = _repositoryDapper.GetList<GridSetores>(sql, new { data = data.Date, processado = ProcessadoFlagSetorRealizado.RealizadaSemControleEspecifico.GetEnumDescription() }, true)?.ToList() ?? new List<GridSetores>();
            var inexistente = TipoSituacaoSetor.Inexistente.Descricao();

            // These are the same labels that `PreencherSetorInexistente` sets. `AtividadeCor` and
            // `NivelStatus` are left as queried here.
            setores.ForEach(setor =>
            {
                setor.CodigoSetor = 0;
                setor.Setor = inexistente;
                setor.MacroSetor = inexistente;
                setor.Situacao = inexistente;
                setor.StatusAbertura = (int)TipoStatusAbertura.Inexistente;
            });

            return setores;
        }

        /// <summary>
        /// Codes of the macro's tree nodes whose status carries the driver flag (MOT).
        /// </summary>
        private List<int> CarregarCodigosApontamentosMotoristas(int codigoMacro)
        {
            // `DISTINCT` keeps one code per tree node even when its status has several matching
            // flags.
            var sql = @"SELECT DISTINCT MA.CODIGO
                        FROM MACROS_ARVORE MA
                        JOIN FLAGS_STATUS FS ON FS.CODIGO_STATUS = MA.STATUS
                        JOIN FLAGS_TECNOLOGIA FT ON FT.CODIGO = FS.CODIGO_FLAG
                        JOIN FLAGS_TIPOS FTP ON FTP.CODIGO = FT.TIPO AND FTP.IDENTIFICADOR = @identificador
                        WHERE MA.CODIGO_MACRO = @codigoMacro";

            // The flag type is matched by the `Motorista` description. A null result becomes an
            // empty list.
            return _repositoryDapper.GetList<int>(sql, new { codigoMacro, identificador = Identificadores.Motorista.GetEnumDescription() }, true)?.ToList() ?? new List<int>();
        }

        /// <summary>
        /// The vehicle's entries in the realized sector's session, one per field, in time order.
        /// </summary>
        private List<ApontamentosVeiculo> CarregarApontamentosVeiculos(SetorRealizado setor)
        {
            // There is one row per entry field, ordered by entry time and then field code. Both
            // value-description joins are `LEFT` joins, so fields without a valid value still
            // appear.
            var sql = @"SELECT TRC.CODIGO, TR.CODIGOVEICULO, TR.DATAHORA, TR.LATITUDE, TR.LONGITUDE,
                            TRC.VALOR_INTEIRO VALORINTEIRO, TRC.VALOR_FLOAT VALORFLOAT, TRC.VALOR_STRING VALORSTRING,
                            TRC.CODIGO_MACROS_VALORVALIDO CODIGOMACROVALIDO, MAV.DESCRICAO DESCRICAOVALORVALIDO, MA.DESCRICAO,
                            TR.HODOMETRO HODOMETRO1, TR.HODOMETRO_SOBRA HODOMETRO2, TRC.CODIGO_MACROS_ARVORE CODIGOMACROARVORE,
                            MA.CODIGO_MACRO CODIGOMACRO, M.CODIGO_OPERACAO CODIGOOPERACAO
                        FROM TABELAS_REPOSITORIO TR
                        JOIN TABELAS_REPOSITORIO_CAMPOS TRC ON TRC.CODIGO_TABELAS_REPOSITORIO = TR.CODIGO
                        JOIN MACROS_ARVORE MA ON MA.CODIGO = TRC.CODIGO_MACROS_ARVORE
                        LEFT JOIN MACROS M ON M.CODIGO = MA.CODIGO_MACRO
                        LEFT JOIN MACROS_ARVORE MAV ON MAV.CODIGO = TRC.CODIGO_MACROS_VALORVALIDO
                        WHERE TR.CODIGOVEICULO = @codigoVeiculo AND TR.SESSAO = @sessao
                        ORDER BY TR.DATAHORA, TRC.CODIGO";

            // A null vehicle code is sent as 0, and the session comes from the realized sector's
            // `Controle`.
            return _repositoryDapper.GetList<ApontamentosVeiculo>(sql, new { codigoVeiculo = setor.CodigoVeiculo.GetValueOrDefault(), sessao = setor.Controle }, true)?.ToList()
                ?? new List<ApontamentosVeiculo>();
        }

        /// <summary>
        /// The company's justification table of the sectors synoptic application, or null.
        /// </summary>
        private ConfiguracaoAppTabela CarregarConfiguracoesTabela(int codigoEmpresa)
        {
            // The application name and the table identifier both come from enum descriptions, so
            // renaming either description changes which configuration is found.
            var nomeAplicativo = InfraEstrutura.Enumeradores.MnmonicoAplicacao.SinoticoSetores.Descricao();
            var identificador = Dominio.Comum.Enumeradores.TabelasVerticaisConfiguracao.Justificativas.Descricao();

            // All application configurations are loaded with their tables, and the first match for
            // the application and company is kept.
            ConfiguracaoApp configuracao = _servicoBD.CarregarTodos<ConfiguracaoApp>(x => x.ConfiguracaoAppTabela)
                .FirstOrDefault(x => x.NomeAplicativo.Equals(nomeAplicativo) && x.CodigoEmpresa == codigoEmpresa);

            // Returns null when the company has no configuration or no justification table.
            return configuracao?.ConfiguracaoAppTabela?.FirstOrDefault(x => x.Identificador.Equals(identificador));
        }

        /// <summary>
        /// Justified alarms of the sector's completions on the collection day whose justification is
        /// in the given list, in the shape of dispute justifications.
        /// </summary>
        private IEnumerable<ContestacaoJustificativa> CarregarJustificativasAlarmes(int codigoSetor, DateTime dataColeta, List<int> listaJustificativas)
        {
            // The codes are cast to `int?` so `Contains` can compare them with the alarm's
            // nullable completion code.
            var codigosCumprimento = _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarSetoresCumprimentos(codigoSetor, dataColeta))
                .Select(x => (int?)x.Codigo).ToList();

            // There are no alarms to search without a completion on that day or without
            // justification codes.
            if (!codigosCumprimento.Any() || listaJustificativas == null || !listaJustificativas.Any())
                return new List<ContestacaoJustificativa>();

            // The completion and has-justification filters go through the queryable source. The
            // justification-list filter runs in memory after `ToList`.
            var alarmes = _servicoBD.CarregarTodos<VeiculoAlarme>().AsQueryable()
                .Where(va => codigosCumprimento.Contains(va.CodigoSetorCumprimento) && va.CodigoJustificativaTabVertical.HasValue)
                .ToList()
                .Where(va => listaJustificativas.Contains(va.CodigoJustificativaTabVertical.Value));

            // Missing coordinates become 0, and a missing user becomes 0. The time is the alarm
            // time, or the insertion time when that is null.
            return alarmes.Select(va => new ContestacaoJustificativa
            {
                Codigo = va.Codigo,
                CodigoSetor = codigoSetor,
                DataColeta = dataColeta,
                Latitude = va.Latitude ?? 0,
                Longitude = va.Longitude ?? 0,
                Endereco = va.Endereco,
                CodigoJustificativa = va.CodigoJustificativaTabVertical.Value,
                Observacao = va.Observacao,
                Apagado = TiposLogicos.False,
                CodigoUsuario = va.CodigoUsuario ?? 0,
                DataHora = va.DataHoraAlarme ?? va.DataHoraInsercao
            }).ToList();
        }

        /// <summary>
        /// The references of the operations restricted to the given reference types.
        /// </summary>
        private List<ReferenciaForma> CarregarReferencias(IEnumerable<int> listaOperacoes, List<int> codigosReferencias)
        {
            // The single-argument overload loads every reference of the operations. This keeps
            // only those whose type code is in the list.
            return CarregarReferencias(listaOperacoes).Where(x => codigosReferencias.Contains(x.CodigoTipo)).ToList();
        }

        /// <summary>
        /// The clients of the client types linked to the operations, tagged as Cliente. An empty
        /// operation list gives an empty list.
        /// </summary>
        private List<ReferenciaForma> CarregarClientes(IEnumerable<int> listaOperacoes)
        {
            // Duplicate operations are removed, and the empty check returns before Dapper would
            // receive an empty `IN` list.
            var operacoes = listaOperacoes.Distinct().ToList();

            if (!operacoes.Any())
                return new List<ReferenciaForma>();

            // Null or empty text columns come back as ''. The sector and macro sector codes are
            // null without a client area, and a client with several areas yields one row per area.
            var sql = @"SELECT DISTINCT C.CODIGO CODIGO, C.DESCRICAO, C.RAIO, C.LONGITUDE, C.LATITUDE, C.ENDERECO, C.BAIRRO, C.OBSERVACAO, CT.CODIGO CODIGOTIPO, CT.DESCRICAO TIPO,
                            CASE WHEN ((C.CONTATO IS NULL) OR ((CHAR_LENGTH(C.CONTATO)) = 0)) THEN '' ELSE C.CONTATO END AS CONTATO,
                            CASE WHEN ((C.CONTATO_FONE IS NULL) OR ((CHAR_LENGTH(C.CONTATO_FONE)) = 0)) THEN '' ELSE C.CONTATO_FONE END AS TELEFONE,
                            CASE WHEN ((C.CIDADE IS NULL) OR ((CHAR_LENGTH(C.CIDADE)) = 0)) THEN '' ELSE C.CIDADE END AS CIDADE,
                            CASE WHEN ((C.CHAVEESTRANGEIRA IS NULL) OR ((CHAR_LENGTH(C.CHAVEESTRANGEIRA)) = 0)) THEN '' ELSE C.CHAVEESTRANGEIRA END AS IDENTIFICADOR,
                            CASE WHEN (CA.CODIGO IS NOT NULL) THEN CA.CODIGOSETOR END AS CODIGOSETOR,
                            CASE WHEN (CA.CODIGO IS NOT NULL) THEN CA.CODIGOMACROSETOR END AS CODIGOMACROSETOR
                        FROM OPERACOES_TIPOSCLIENTES AS OTC
                        INNER JOIN CLIENTES AS C ON OTC.CODIGOTIPOCLIENTES = C.CODIGOCLIENTETIPOS AND C.APAGADO = 'F'
                        INNER JOIN CLIENTES_TIPOS AS CT ON C.CODIGOCLIENTETIPOS = CT.CODIGO AND CT.APAGADO = 'F'
                        LEFT OUTER JOIN CLIENTES_AREAS AS CA ON CA.APAGADO = 'F' AND C.CODIGO = CA.CODIGOCLIENTE
                        WHERE OTC.CODIGOOPERACOES IN @operacoes";

            // Dapper expands `@operacoes` into one parameter per element for the `IN` clause.
            var clientes = _repositoryDapper.GetList<ReferenciaForma>(sql, new { operacoes }, true)?.ToList() ?? new List<ReferenciaForma>();
            // Each client is tagged with `TipoReferencia.Cliente` so it can be told apart from
            // references in combined lists.
            clientes.ForEach(x => x.TipoReferencia = TipoReferencia.Cliente);

            return clientes;
        }

        private List<ReferenciaForma> CarregarClientes(IEnumerable<int> listaOperacoes, List<int> codigosCliente)
        {
            // This filters on `CodigoTipo`, the client type code, not on the client's own code.
            return CarregarClientes(listaOperacoes).Where(x => codigosCliente.Contains(x.CodigoTipo)).ToList();
        }

        /// <summary>
        /// The detailed alarms of the given codes, newest first. No code gives an empty list.
        /// </summary>
        private IEnumerable<AlarmeSetor> CarregarListaAlarmes(List<int> codigoVeiculos, List<int> codigos, List<string> status)
        {
            // Only the alarm codes are checked here. The vehicle and status lists go to the query
            // as given.
            if (codigos == null || !codigos.Any())
                return new List<AlarmeSetor>();

            // An alarm must match all three lists: alarm code, vehicle and status. The `LEFT JOIN`
            // to `ALARMES` keeps alarms whose event has no alarm, with a null description.
            var sql = @"SELECT VA.CODIGO, VA.CODIGOVEICULO, V.IDENTIFICADOR IDENTIFICADORVEICULO, V.PLACA, A.DESCRICAO, VA.OBSERVACAO,
                            VA.DATAHORA_ALARME DATAHORA, VA.LATITUDE, VA.LONGITUDE, VA.VELOCIDADE, VA.MOTORISTA,
                            AE.DESCRICAO_USUARIO DESCRICAOUSUARIO, VA.STATUS, VA.IDENTIFICADOR_DE IDENTIFICADORDE,
                            VA.CODIGOINCONFORMPACMAN CODIGOINCONFORMIDADEPACMAN, AE.CODIGOEVENTO CODIGODISPOSITIVOEVENTO,
                            VA.CODIGOEMPRESA, VA.CODIGOSETORCUMPRIMENTO
                        FROM VEICULOS_ALARMES VA
                        JOIN VEICULOS V ON V.CODIGO = VA.CODIGOVEICULO
                        JOIN ALARMES_EVENTOS AE ON AE.CODIGO = VA.CODIGOALARMEEVENTO
                        LEFT JOIN ALARMES A ON A.CODIGO = AE.CODIGOALARME
                        WHERE VA.CODIGO IN @codigos AND VA.CODIGOVEICULO IN @codigoVeiculos AND VA.STATUS IN @status
                        ORDER BY VA.DATAHORA_ALARME DESC";

            // Dapper expands each list parameter for its `IN` clause. A null result becomes an
            // empty list.
            return _repositoryDapper.GetList<AlarmeSetor>(sql, new { codigos, codigoVeiculos, status }, true)?.ToList() ?? new List<AlarmeSetor>();
        }

        #endregion
    }
}
