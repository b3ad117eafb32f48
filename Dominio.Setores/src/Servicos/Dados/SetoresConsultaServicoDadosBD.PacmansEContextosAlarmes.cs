/*
 * Loads sector data for screens and alarm analysis: planned sectors for a grid, driver names for a
 * realized sector, the sectors a user reaches through groups, a sector's pacmans, and vehicle
 * tracking history around alarms. Queries go either through _repositoryDapper with SQL strings or
 * through _servicoBD with specifications or whole entity sets narrowed by LINQ. The alarm-context
 * methods read their point count from the QtdPontosHistorico app setting. If that setting is
 * missing or not an integer, TryParse leaves 0, Take(0) yields nothing, and the context lists come
 * back empty.
 */
namespace Dominio.Setores.Servicos.Dados
{
    #region using

    using Comum.Contratos.Dados;
    using Comum.ObjetoValor;
    using Contexto.Setores.DB;
    using Contexto.Setores.Entidades;
    using InfraEstrutura;
    using InfraEstrutura.Dapper;
    using InfraEstrutura.Geral;
    using InfraEstrutura.Geral.Dominio.Contexto;
    using Contratos.Dados;
    using Especificacao;
    using ObjetoValor;
    using Query;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;

    #endregion using

    internal partial class SetoresConsultaServicoDadosBD : ISetoresConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Runs the planned-sectors query, then drops each sector that has specific agenda dates
        /// none of which is the requested day. For example, a sector with agenda dates on the 3rd
        /// and 10th is skipped for data on the 4th. A sector with no agenda entries is always kept.
        /// </summary>
        private List<GridSetores> CarregarSetoresPlanejadosGrid(DateTime data, int codigoUsuario)
        {
            // string.Format fills the query's placeholders by position, so the order of these
            // arguments must match the indexes inside Query.QuerySetoresPlanejados.
            var setores = _repositoryDapper.GetList<GridSetores>(string.Format(Query.QuerySetoresPlanejados, data.ToString("yyyy-MM-dd"), codigoUsuario, GetDayOfWeekQuery(data), Enumeradores.TipoSituacaoSetor.Inexistente.Descricao(), Enumeradores.TipoSituacaoSetor.ForaDaAgenda.Descricao(), Enumeradores.TipoSituacaoSetor.Ativo.Descricao(), Enumeradores.TipoSituacaoSetor.Executado.Descricao(), Enumeradores.TipoSituacaoSetor.Aguardando.Descricao(), Contexto.Setores.Tipos.ProcessadoFlagSetorRealizado.RealizadaSemControleEspecifico.GetEnumDescription()));
            var setoresDataAgenda = new List<GridSetores>();
            // Sectors without a code are left out of the agenda lookup, and Distinct loads each
            // code's agenda once.
            var codigosSetores = setores.Where(x => x.CodigoSetor != null).Select(x => x.CodigoSetor.Value).Distinct();
            var setorDataAgendas = this.CarregarAgendaEspecificaSetores(codigosSetores);

            foreach (var setor in setores)
            {
                // If the agenda load returns null, the null-conditional yields null and every
                // sector passes the filter below.
                var datasAgendaEspecifica = setorDataAgendas?.Where(x => x.CodigoSetor == setor.CodigoSetor);

                // Agenda entries are compared with the date part of data, so an entry carrying a
                // time of day never matches.
                if (datasAgendaEspecifica != null && datasAgendaEspecifica.Any() && !datasAgendaEspecifica.Any(x => x.Data == data.Date)) continue;

                setoresDataAgenda.Add(setor);
            }

            return setoresDataAgenda;
        }

        /// <summary>
        /// Resolves each realized-sector driver record to a person by badge, company and operation,
        /// and keeps each name once in first-seen order. Records resolving to A, A, B give "A, B".
        /// Records that do not resolve are ignored, and no records returns an empty string.
        /// </summary>
        public string CarregarMotoristasSetor(int codigoVeiculo, string controle)
        {
            var motoristas = this.CarregarMotoristaSetorRealizado(controle, codigoVeiculo)?.ToList();
            var motoristaSetor = string.Empty;

            if (motoristas != null && motoristas.Any())
            {
                var motoristasSetor = new List<string>();

                motoristas.ForEach(mot =>
                {
                    var motoristaVert = this._servicoComum.CarregarMotoristaPorCracha(mot.CodigoEmpresa, mot.ChaveEstrangeiraRepositorio, mot.CodigoOperacao);

                    if (motoristaVert != null && !motoristasSetor.Contains(motoristaVert.Nome)) motoristasSetor.Add(motoristaVert.Nome);
                });

                if (motoristasSetor.Count > 0) motoristaSetor = string.Join(", ", motoristasSetor);
            }

            return motoristaSetor;
        }

        /// <summary>
        /// Follows user to groups, groups to operation-sector links, and those links to sector
        /// codes. Distinct removes a sector reached through more than one group.
        /// </summary>
        public IEnumerable<int> CarregarCodigosSetoresPorUsuario(int codigoUsuario)
        {
            var grupos = this._servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarUsuarioGrupoSetorPorUsuario(codigoUsuario)).AsQueryable();
            var setorGrupoSetores = this._servicoBD.CarregarTodos<SetorGrupoSetor>().AsQueryable();
            var operacaoSetores = this._servicoBD.CarregarTodos<OperacaoSetor>().AsQueryable();
            var setoresPorUsuario = from ugs in grupos
                                    join sgs in setorGrupoSetores on ugs.CodigoGrupo equals sgs.CodigoGrupo
                                    join os in operacaoSetores on sgs.CodigoSetorOperacao equals os.Codigo
                                    select os.CodigoSetor;

            return setoresPorUsuario.Distinct();
        }

        /// <summary>
        /// Returns an empty list when the sector has no routes. Otherwise it loads the pacmans of
        /// those routes and copies them into Pacman objects.
        /// </summary>
        public IEnumerable<Pacman> CarregarPacmans(int codigoSetor)
        {
            var pacmansSetor = new List<Pacman>();
            var rotasSetor = this._servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarRotasPorSetor(codigoSetor));

            if (rotasSetor != null && rotasSetor.Any())
            {
                // The second argument names SetorRota, which the projection below dereferences for
                // CodigoRota.
                var pacmans = this._servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarPacmansPorRotas(rotasSetor.ToList()), x => x.SetorRota);
                // Sequencia.Value requires every loaded pacman to have a sequence; a null one
                // throws InvalidOperationException.
                pacmansSetor = pacmans.Select(item => new Pacman
                {
                    Codigo = item.Codigo,
                    Cumprido = item.Cumprido,
                    Latitude = item.Latitude,
                    Longitude = item.Longitude,
                    Sequencia = item.Sequencia.Value,
                    CodigoTrecho = item.CodigoTrecho,
                    SetorRota = item.SetorRota,
                    Tipo = item.Tipo,
                    Rua = item.Rua,
                    TransversalInicio = item.TransversalInicio,
                    TransversalFim = item.TransversalFim,
                    CodigoRota = item.SetorRota.Codigo
                }).ToList();
            }

            return pacmansSetor;
        }

        public IEnumerable<RastreamentoHistorico> CarregarContextosAlarmesGenericos(int codigoVeiculo, DateTime dataHoraAlarme)
        {
            // With QtdPontosHistorico = 5, up to 5 points at or before the alarm and 5 after it
            // are returned, 10 at most.
            var qtdPontosHistorico = 0;
            int.TryParse(ConfigurationManager.AppSettings["QtdPontosHistorico"], out qtdPontosHistorico);
            var contextos = new List<RastreamentoHistorico>();
            var rastreamentosHistorico = this._servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable();

            // The points before the alarm are the newest first, so they come out in descending
            // time order. The points after it are appended oldest first, so the list is not in
            // time order overall.
            contextos.AddRange(rastreamentosHistorico.Where(v => v.CodigoVeiculo.Equals(codigoVeiculo) && v.DataHora <= dataHoraAlarme).OrderByDescending(r => r.DataHoraGMT).Take(qtdPontosHistorico));
            // Points are split by DataHora but ordered by DataHoraGMT, so the two fields are
            // assumed to move together.
            contextos.AddRange(rastreamentosHistorico.Where(v => v.CodigoVeiculo.Equals(codigoVeiculo) && v.DataHora > dataHoraAlarme).OrderBy(r => r.DataHoraGMT).Take(qtdPontosHistorico));

            return contextos;
        }

        /// <summary>
        /// Reads every point in the range with SQL. The start is exclusive and the end inclusive.
        /// The aliases such as DATAHORAGMT let the columns map onto the RastreamentoHistorico
        /// property names. Dates are written as yyyy-MM-dd HH:mm:ss literals, with the vehicle code
        /// placed in the text.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarContextosAlarmesGenericos(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            string query =
                $@"SELECT CODIGO, CODIGOVEICULO, DATAHORA, DATAHORA_GMT DATAHORAGMT, LONGITUDE, LATITUDE, VELOCIDADE, PARADO, CODIGODISPOSITIVO, FRENAGEM, 
                            CHUVA, HODOMETRO, HODOMETRO_SOBRA HODOMETROSOBRA, HORIMETRO, TRENA
                         FROM RASTREAMENTO_HISTORICO RH
                         WHERE RH.CODIGOVEICULO = {codigoVeiculo} AND RH.DATAHORA > '{dataInicio:yyyy-MM-dd HH:mm:ss}' AND RH.DATAHORA <= '{dataFim:yyyy-MM-dd HH:mm:ss}'
                         ORDER BY RH.DATAHORA_GMT;";
            return this._repositoryDapper.GetList<RastreamentoHistorico>(query);
        }

        public IEnumerable<RastreamentoHistorico> CarregarHistoricoVeiculoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim)
        {
            // ToList runs the query here, so callers receive a materialized list sorted by GMT
            // time.
            return this._servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarHistoricoPorData(codigoVeiculo, dataHoraInicio, dataHoraFim)).OrderBy(x => x.DataHoraGMT)
                .ToList();
        }

        /// <summary>
        /// Finds the first collection-type pacman tied to the given nonconformity and looks up its
        /// neighbours by sequence. It builds a result only when both the previous and the next
        /// pacman exist; otherwise it returns null.
        /// </summary>
        public QuebraSequenciaPacman CarregarContextoAlarmeQuebraSequenciaPacman(int codigoVeiculo, DateTime dataHoraAlarme, int codigoInconformidadePacman)
        {
            var pacmans = this._servicoBD.CarregarTodos<SetorRotaPacman>().AsQueryable();
            var sip = this._servicoBD.CarregarTodos<SetorInconformidadePacman>().AsQueryable();
            var tipoColeta = Enumeradores.TipoColeta.Coleta.Descricao();
            // Only the listed fields are copied into the new SetorRotaPacman. These are the values
            // the neighbour lookups and GetQuebraSequencia can read.
            var pacman = (from srp in pacmans join sip2 in sip on srp.Codigo equals sip2.CodigoPacman where sip2.CodigoInconformidade == codigoInconformidadePacman && srp.Tipo == tipoColeta select new SetorRotaPacman { CodigoRota = srp.CodigoRota, Sequencia = srp.Sequencia, Tipo = srp.Tipo, Latitude = srp.Latitude, Longitude = srp.Longitude, Raio = srp.Raio, CodigoTrecho = srp.CodigoTrecho, Cumprido = srp.Cumprido, DataHora = srp.DataHora }).FirstOrDefault();

            if (pacman != null)
            {
                var pacmanAnterior = this.CarregarPacmanSequenciaMenor(pacman);
                var pacmanPosterior = this.CarregarPacmanSequenciaMaior(pacman);

                if (pacmanAnterior != null && pacmanPosterior != null) return this.GetQuebraSequencia(pacmanAnterior, pacman, pacmanPosterior, codigoVeiculo, dataHoraAlarme);
            }

            return null;
        }

        /// <summary>
        /// Gathers four history windows around the sequence break. First come up to N points at or
        /// before the previous pacman, newest first. Then, each oldest first, come the points up to
        /// the alarm, the points up to the next pacman, and the points after it. With N = 3 the
        /// result has at most 12 points.
        /// </summary>
        private QuebraSequenciaPacman GetQuebraSequencia(SetorRotaPacman pacmanAnterior, SetorRotaPacman pacman, SetorRotaPacman pacmanPosterior, int codigoVeiculo, DateTime dataHoraAlarme)
        {
            var quebraSequencia = new QuebraSequenciaPacman();
            var qtdPontosHistorico = 0;
            int.TryParse(ConfigurationManager.AppSettings["QtdPontosHistorico"], out qtdPontosHistorico);
            var rastreamentosVeiculo = this._servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable();

            // DataHora.Value on both neighbours requires them to have a timestamp; a null one
            // throws when the query is built.
            quebraSequencia.Historico.AddRange(rastreamentosVeiculo.Where(v => v.CodigoVeiculo.Equals(codigoVeiculo) && v.DataHora <= pacmanAnterior.DataHora.Value).OrderByDescending(r => r.DataHoraGMT).Take(qtdPontosHistorico));
            quebraSequencia.Historico.AddRange(rastreamentosVeiculo.Where(v => v.CodigoVeiculo.Equals(codigoVeiculo) && v.DataHora > pacmanAnterior.DataHora.Value && v.DataHora <= dataHoraAlarme).OrderBy(r => r.DataHoraGMT).Take(qtdPontosHistorico));
            quebraSequencia.Historico.AddRange(rastreamentosVeiculo.Where(v => v.CodigoVeiculo.Equals(codigoVeiculo) && v.DataHora > dataHoraAlarme && v.DataHora <= pacmanPosterior.DataHora.Value).OrderBy(r => r.DataHoraGMT).Take(qtdPontosHistorico));
            quebraSequencia.Historico.AddRange(rastreamentosVeiculo.Where(v => v.CodigoVeiculo.Equals(codigoVeiculo) && v.DataHora > pacmanPosterior.DataHora.Value).OrderBy(r => r.DataHoraGMT).Take(qtdPontosHistorico));
            // Pacmans are stored as previous, current, next, and consumers can rely on that order.
            quebraSequencia.Pacmans.Add(pacmanAnterior);
            quebraSequencia.Pacmans.Add(pacman);
            quebraSequencia.Pacmans.Add(pacmanPosterior);

            return quebraSequencia;
        }
    }
}
