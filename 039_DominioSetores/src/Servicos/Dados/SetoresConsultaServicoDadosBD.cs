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

namespace Dominio.Setores.Servicos.Dados
{
    internal partial class SetoresConsultaServicoDadosBD : ISetoresConsultaServicoDados, IDisposable
    {
        #region propriedades/fields

        private readonly object locker = new object();

        private readonly IConsultaEntidadesDominioServico<ContextoSetores> _servicoBD;
        private readonly IComumConsultaServicoDados _servicoComum;
        private readonly IRepositoryDapper _repositoryDapper;

        private int CorBranca
        {
            get
            {
                return 16777215;
            }
        }

        #endregion

        #region contrutores

        public SetoresConsultaServicoDadosBD(IConsultaEntidadesDominioServico<ContextoSetores> servicoBD, IComumConsultaServicoDados servicoComum, IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servicoBD;
            _servicoComum = servicoComum;
            _repositoryDapper = repositoryDapper;
                      
            Mapper.CreateMap<MacroSetorCoordenada, SetorAreaCoordenada>();
        }

        #endregion

        public Veiculo CarregarVeiculoPorCodigo(int codigoVeiculo)
        {
            return _servicoBD.CarregarPorCodigo<Veiculo>(codigoVeiculo);
        }

        public IEnumerable<Setor> CarregarSetoresAreasECoordenadas(bool forceCache = false)
        {

            Logger.Info("CACHE COORDENADAS SETORES: Iniciando ...");
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            // The areas are queried in batches of 1500 codes, so each coordinate query's code list
            // stays bounded. For example, 4000 areas make three batches: 1500, 1500 and 1000.
            int tamanhoParticao = 1500;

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
                    IList<IGrouping<int, SetorAreaCoordenada>> coords = null;
                    // The connection behind _servicoBD is shared by all parallel partitions, so
                    // coordinate queries run one at a time under this lock. Only the in-memory
                    // grouping and assignment below run concurrently.
                    lock (locker)
                    {
                        coords = _servicoBD.CarregarPorEspecificacoes<SetorAreaCoordenada>
                              (
                                  SetoresEspecificacao.CarregarCoordenadaPorArea(a.Select(x => x.Codigo))
                              ).GroupBy(c => c.CodigoArea).ToList();
                    }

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
            Logger.Info(string.Format("CACHE COORDENADAS SETORES: Finalizado em {0} ms.", stopwatch.ElapsedMilliseconds));

            return setores;
        }

        public IEnumerable<GridSetoresContestacao> CarregarGridSetoresUsuarioContestacao(int codigoUsuario, DateTime data)
        {
            try
            {
                // The format arguments fill the query in order. The first is the day as
                // yyyy-MM-dd. The next two are the day's bounds, 00:00:00 to 23:59:59. For
                // example, 2024-03-05 gives 2024-03-05 00:00:00 and 2024-03-05 23:59:59. Then come
                // the user code and the weekday filter.
                string query = string.Format(Query.ConsultaGridContestacao, 
                    data.ToString("yyyy-MM-dd"),
                    data.Date.ToString("yyyy-MM-dd HH:mm:ss"),
                    data.AddDays(1).AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss"),
                    codigoUsuario,
                    GetDayOfWeekQuery(data));

                var resultado = _repositoryDapper.GetList<SetorPermissaoUsuario>(query, null, true);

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
            string dia = string.Empty;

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
            List<GridSetoresContestacao> lista = new List<GridSetoresContestacao>();

            // This is only reached with a non-empty list, so FirstOrDefault is never null here.
            // The company of the first row is taken to apply to all rows.
            var configuracao = CarregarConfiguracaoEmpresa(resultado.FirstOrDefault().CodigoEmpresa);

            bool contestacaoPontos = configuracao != null ? configuracao.TipoContestacaoSetor == TipoContestacaoSetor.PontoPacman : false;

            // The query returns one row per vehicle and sector. Grouping by sector gives one grid
            // line per sector, with the vehicles listed inside it.
            var setores = resultado.GroupBy(x => x.CodigoSetor).ToList();

            setores.ForEach(x =>
            {
                var contestacao = GetContestacao(x.ToList(), contestacaoPontos);

                var responsavel = GetResponsavel(x.ToList(), contestacaoPontos);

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
                lista.Add(setor);
            });

            List<GridSetoresContestacao> result = new List<GridSetoresContestacao>();

            var porcentagens = CarregarPorcentagemSetores(data);

            var historicos = CarregarSetorGrupoSetorHistorico(
                lista.Select(x => new SetorEvento()
                {
                    CodigoGrupoSetor = x.CodigoGrupoSetor,
                    CodigoSetor = x.CodigoSetor
                })
            );

            lista.ForEach(setor =>
            {
                // A sector with no entry in the percentages, or a null percentage list, shows 0.
                setor.Porcentagem = porcentagens?.FirstOrDefault(x => x.Setor.Codigo == setor.CodigoSetor)?.Porcentagem ?? 0;

                var historico = historicos.Where(x => x.CodigoSetor == setor.CodigoSetor && x.CodigoGrupo == setor.CodigoGrupoSetor);

                // A sector with no history for its sector/group pair is always shown. Otherwise
                // the history decides.
                if (!historico.Any() || VerificarSeSetorPodeSerExibido(historico, data))
                    result.Add(setor);
            });

            // The schedule-specific filter runs last, after the percentage and history filters.
            List<GridSetoresContestacao> setoresAgendas = VerificaSetoresContestacaoAgendaEspecificaSetores(result.Where(x => x != null)).ToList();

            return setoresAgendas;
        }

        /// <summary>
        /// Ativo outranks Executado, and Executado outranks everything else. With no active or
        /// executed vehicle, the sector stays Aguardando.
        /// </summary>
        private TipoSituacaoSetor GetSituacaoSetor(IGrouping<int, SetorPermissaoUsuario> veiculosSetores)
        {
            TipoSituacaoSetor situacaoSetor = TipoSituacaoSetor.Aguardando;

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
            return itens.Any(y => y.Contestacao != StatusContestacao.Descontinuado) ? GetContestacaoItens(itens, contestacaoPontos) : StatusContestacao.Descontinuado;
        }

        private StatusContestacao GetContestacaoItens(List<SetorPermissaoUsuario> itens, bool contestacaoPontos)
        {
            return itens.Count(y => y.Contestacao != StatusContestacao.Descontinuado) == 1 ?
                itens.FirstOrDefault().Contestacao : GetContestacaoPontoPacman(itens, contestacaoPontos);
        }

        /// <summary>
        /// With point-based (PontoPacman) disputes, rows marked NAO are preferred. Otherwise rows
        /// marked SIM are preferred.
        /// </summary>
        private StatusContestacao GetContestacaoPontoPacman(List<SetorPermissaoUsuario> itens, bool contestacaoPontos)
        {
            return GetContestacao(itens, contestacaoPontos ? TiposLogicos.NAO : TiposLogicos.SIM);
        }

        /// <summary>
        /// The first row matching the preferred flag wins. If none match, the first row with the
        /// other flag is used.
        /// </summary>
        private StatusContestacao GetContestacao(List<SetorPermissaoUsuario> itens, TiposLogicos pacmans)
        {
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
            return contestacaoSetor.Count == 1 ?
                contestacaoSetor.First().StatusContestacao :
                GetContestacaoSetor(contestacaoSetor, codigoEmpresa);
        }

        private StatusContestacao GetContestacaoSetor(List<Contestacao> contestacaoSetor, int codigoEmpresa)
        {
            var configuracao = CarregarConfiguracaoEmpresa(codigoEmpresa);

            bool contestacaoPontos = configuracao != null ? configuracao.TipoContestacaoSetor == TipoContestacaoSetor.PontoPacman : false;

            var result = contestacaoPontos ? GetContestacao(contestacaoSetor, TiposLogicos.NAO) : GetContestacao(contestacaoSetor, TiposLogicos.SIM);
            return result;
        }

        /// <summary>
        /// With no dispute matching the preferred flag, the first dispute is used. This throws if
        /// the list is empty.
        /// </summary>
        private StatusContestacao GetContestacao(List<Contestacao> contestacaoSetor, TiposLogicos pacmans)
        {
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
            return itens.Any(y => y.Contestacao != StatusContestacao.Descontinuado) ? GetResponsavelItens(itens, contestacaoPontos) : string.Empty;
        }

        private string GetResponsavelItens(List<SetorPermissaoUsuario> itens, bool contestacaoPontos)
        {
            return itens.Count(y => y.Contestacao != StatusContestacao.Descontinuado) == 1 ?
                itens.FirstOrDefault().Responsavel : GetResponsavelPontoPacman(itens, contestacaoPontos);
        }

        private string GetResponsavelPontoPacman(List<SetorPermissaoUsuario> itens, bool contestacaoPontos)
        {
            return GetResponsavel(itens, contestacaoPontos ? TiposLogicos.NAO : TiposLogicos.SIM);
        }

        private string GetResponsavel(List<SetorPermissaoUsuario> itens, TiposLogicos pacmans)
        {
            return itens.Any(y => y.ContestacaoPacmans == pacmans) ?
                itens.FirstOrDefault(y => y.ContestacaoPacmans == pacmans).Responsavel :
                itens.FirstOrDefault(y => y.ContestacaoPacmans != pacmans).Responsavel;
        }
    }
}
