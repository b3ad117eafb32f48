/*
 * Advances a temporary route (SetorRotaTemp) through its editing stages. ExecutarComando loads the
 * route by code and either moves it from the Trechos state to "S" through the repository, or runs
 * the final stage. The final stage opens its own Dapper connection and transaction and creates the
 * definitive SETORES_ROTAS row when the temp route has none yet. It then rebuilds that route's
 * pacman rows from the temp points and stretches, copies the active route's schedule if one is
 * set, and marks the temp route as finished, committing only when every step succeeds. Points and
 * stretches are read through the handler's Repositorio, while every write of the final stage goes
 * through the Dapper transaction.
 */
using Contexto.EditorRotas.DB;
using Contexto.EditorRotas.Entidades;
using Dapper;
using Dominio.EditorRotas.Comandos;
using Dominio.EditorRotas.Especificacao;
using Dominio.EditorRotas.Enumeradores;
using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;

namespace Dominio.EditorRotas.Comandos.ManipuladorComandos
{
    /// <summary>
    /// Classe responsavel por manipular os comandos do tipo AvancarEstapaComando
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class AvancarEtapaManipulacaoComando : ManipuladorComandoGenerico<AvancarEtapaComando, ContextoEditorRotas>
    {
        /// <summary>
        /// Interface de acesso ao Dapper
        /// </summary>
        private readonly IRepositoryDapper _repositoryDapper;

        /// <summary>
        /// Construtor com as injeções de dependencias necessários para a classe funcionar
        /// </summary>
        /// <param name="contexto">Contexto de comando</param>
        /// <param name="repositoryDapper">Contexto de acesso ao Dapper</param>
        public AvancarEtapaManipulacaoComando(
            IContextoComandoDominio<ContextoEditorRotas> contexto,
            IRepositoryDapper repositoryDapper) :
            base(contexto, RepositorioTipoComandoTransacao.Sim,
                System.Transactions.IsolationLevel.Serializable) => _repositoryDapper = repositoryDapper;

        /// <summary>
        /// Executa o comando de avançar etapa na rota
        /// </summary>
        /// <param name="comando">Dados da rota</param>
        /// <returns>Retorna mensagem correta caso todo fluxo seja executado com sucesso ou caso aconteça alguma execeção ao processo, retorna mensagem de erro</returns>
        public override IRespostaComando ExecutarComando(AvancarEtapaComando comando)
        {
            // Any exception ends in the catch below and becomes a failure response, including the
            // one AvancarUltimaEtapa rethrows after its rollback.
            try
            {
                // Stays empty unless the route moves from Trechos, so a missing route, an
                // unmatched state or the final stage all return success with an empty message.
                string retorno = string.Empty;
                var rota = Repositorio.CarregarPorCodigo<SetorRotaTemp>(comando.Codigo);
                if (rota != null)
                {
                    // Estado is stored as text, so it is compared with the enum's Descricao text.
                    if (rota.Estado == EstadoRota.Trechos.Descricao())
                    {
                        // Only the state text changes here. No pacman or route rows are touched,
                        // and the update goes through the handler's repository rather than the
                        // Dapper transaction.
                        rota.Estado = "S";
                        retorno = EMensagensRetornoSetorRota.Etapa1ParaEtapa2.Descricao();
                        Repositorio.Atualizar(rota);
                    }
                    else if (rota.Estado == EstadoRota.Inconformidades.Descricao() && (rota.PacmansCriados == "F") || rota.Estado == EstadoRota.Segmento.Descricao() || rota.Estado == "G")
                    {
                        // Reached for Inconformidades only while PacmansCriados is "F", and for
                        // Segmento or "G" whatever PacmansCriados holds, because && binds before
                        // || in the condition above.
                        AvancarUltimaEtapa(rota);
                    }
                }
                return new RespostaComandoGenerico<string> { IsSucesso = true, Mensagem = retorno };
            }
            catch (Exception err)
            {
                // Logged before the generic message is returned, so the log is the only place the
                // original error detail is kept.
                Logger.LogError(err);
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = "Ocorreu um erro ao tentar avançar!"
                };
            }
        }

        /// <summary>
        /// Realiza a configuração final da rota
        /// Gera os pacmans e realiza todas as configurações de agenda
        /// </summary>
        /// <param name="rota">Informações da rota</param>
        /// <exception cref="Exception">Dispara a exceção depois de realizar rollback do processo</exception>
        private void AvancarUltimaEtapa(SetorRotaTemp rota)
        {
            // The connection comes from the Dapper repository and is disposed when the method
            // returns, after either commit or rollback.
            using var connection = _repositoryDapper.Connection;
            connection.Open();
            // Every write below runs inside this transaction, so the new route, the pacmans, the
            // schedule copy and the temp-route update are kept or undone together.
            IDbTransaction transaction = connection.BeginTransaction();

            try
            {
                // A stored CodigoNovaRota means an earlier run already created the definitive
                // route. That code is reused, so repeating the final stage does not insert a
                // second SETORES_ROTAS row.
                int? codigoNovaRota = rota.CodigoNovaRota;
                if (!codigoNovaRota.HasValue)
                {
                    // RETURNING CODIGO makes the insert yield the generated key, which
                    // ExecuteScalar reads as an int. The new route starts with ATIVO 'F', colour
                    // 0, sequence start 1 and no activation dates.
                    string query = @"INSERT INTO SETORES_ROTAS (CODIGOSETOR, DESCRICAO, APELIDO, COR, APAGADO, ATIVO, INICIO_SEQUENCIA, ULTIMO_PONTO, DATA_ATIVACAO, DATAHORA_ULT_ATIVACAO)
                                    VALUES (@CodigoSetor, @Descricao, @Apelido, 0, 'T', 'F', 1, @UltimoPonto, NULL, NULL)
                                    RETURNING CODIGO";
                    // Apostrophes are stripped from Descricao and Apelido before they are stored.
                    // Both must be non-null, or Replace throws.
                    var parametros = new
                    {
                        rota.CodigoSetor,
                        Descricao = rota.Descricao.Replace("'", ""),
                        Apelido = rota.Apelido.Replace("'", ""),
                        rota.UltimoPonto
                    };
                    codigoNovaRota = connection.ExecuteScalar<int>(query, parametros, transaction: transaction);
                }

                // Pacmans are read from the temp route (rota.Codigo) and written under the
                // definitive route code, the reverse of what the parameter names of CriarPacmans
                // suggest.
                CriarPacmans(rota.Codigo, codigoNovaRota.Value, connection, transaction);

                // The schedule is copied only when the temp route refers to an active route;
                // otherwise the new route gets no schedule row here.
                if (rota.CodigoRotaAtiva != null)
                {
                    CopiarAgendaRotaAtiva(codigoNovaRota.Value, rota.CodigoRotaAtiva.Value, connection, transaction);
                }

                // Updates the temp route in the same transaction, storing the definitive code and
                // setting PacmansCriados to 'T'. This stops a later call from taking the
                // Inconformidades path into the final stage.
                string queryAtualizacaoRotaTemp = $"UPDATE ROTAS_TEMP SET ESTADO = 'I', CODIGO_NOVA_ROTA = {codigoNovaRota}, PACMANS_CRIADOS = 'T' WHERE CODIGO = {rota.Codigo}";
                connection.Execute(queryAtualizacaoRotaTemp, transaction: transaction);

                // The commit runs only after every statement above has succeeded.
                transaction.Commit();
            }
            catch (Exception e)
            {
                Logger.LogError(e);
                // Rollback undoes every statement of this transaction, then the exception goes
                // back to ExecutarComando.
                transaction.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Realiza a copia da agenda externa para a agenda da rota atual
        /// </summary>
        /// <param name="codigoRota">Codigo da rota atual</param>
        /// <param name="codigoRotaAtiva">Codigo da rota da agenda a ser copiada</param>
        /// <param name="connection">Conexão de acesso ao Dapper</param>
        /// <param name="transaction">Controlador da unidade de trabalho</param>
        private void CopiarAgendaRotaAtiva(int codigoRota, int codigoRotaAtiva, IDbConnection connection, IDbTransaction transaction)
        {
            // Reads the active route's schedule. If several rows share that CODIGOROTA, only the
            // first one returned is copied.
            var query = $@"SELECT CODIGO, CODIGOROTA, SEGUNDA, TERCA, QUARTA, QUINTA, SEXTA, SABADO, DOMINGO FROM SETORES_ROTAS_AGENDA WHERE CODIGOROTA = {codigoRotaAtiva}";

            var agendaRota = connection.QueryFirstOrDefault<SetorRotaAgenda>(query, transaction: transaction);
            // When the active route has no schedule, nothing is inserted.
            if (agendaRota is not null)
            {
                var insertQuery = @"INSERT INTO SETORES_ROTAS_AGENDA (CODIGOROTA, SEGUNDA, TERCA, QUARTA, QUINTA, SEXTA, SABADO, DOMINGO)
                                   VALUES (@CodigoRota, @Segunda, @Terca, @Quarta, @Quinta, 
                                   @Sexta, @Sabado, @Domingo)";
                // Only the day columns are copied. CODIGO is left to the database, and CODIGOROTA
                // is replaced with the new route code.
                var parametros = new
                {
                    CodigoRota = codigoRota,
                    agendaRota.Segunda,
                    agendaRota.Terca,
                    agendaRota.Quarta,
                    agendaRota.Quinta,
                    agendaRota.Sexta,
                    agendaRota.Sabado,
                    agendaRota.Domingo
                };
                connection.Execute(insertQuery, parametros, transaction: transaction);
            }
        }

        /// <summary>
        /// Realiza a construção de todos os pacman da rota
        /// </summary>
        /// <param name="codigoRota">Codigo da rota construida</param>
        /// <param name="codigoNovaRota">Codigo da rota da qual serão copiados os pacmans</param>
        /// <param name="connection">Conexão do Dapper</param>
        /// <param name="transaction">Controlador da unidade de trabalho</param>
        private void CriarPacmans(int codigoRota, int codigoNovaRota, IDbConnection connection, IDbTransaction transaction)
        {
            // Points come back with their stretch data attached and sorted by Sequencia. The range
            // filters and the Sequencia + 1 neighbour lookups below work on these sequence
            // numbers.
            var pontos = CarregarRotaTemp(codigoRota).OrderBy(x => x.Sequencia).ToList();
            // With no points the method returns before the delete, so any existing pacmans of the
            // definitive route are kept.
            if (!pontos.Any())
                return;

            // All temp stretches are loaded and then filtered in memory to this temp route's
            // stretches. They are kept in Sequencia order so that offset follows stretch order.
            var trechosRota = Repositorio.CarregarTodos<SetorRotaTrechoTemp>().AsQueryable();
            var rotaTrechos = trechosRota.Where(trecho => trecho.CodigoRota == codigoRota)
                .OrderBy(x => x.Sequencia).ToList();

            // Existing pacmans of the definitive route are removed first, so rerunning the stage
            // replaces them instead of adding duplicates.
            string queryDeleteAntes = $"DELETE FROM SETORES_ROTAS_PACMAN WHERE CODIGOROTA = {codigoNovaRota}";
            connection.Execute(queryDeleteAntes, transaction: transaction);

            // offset is the 1-based pacman SEQUENCIA, one per stretch. It still advances when a
            // stretch adds no pacman, so sequences can skip numbers.
            int offset = 1;
            SetorRotaTrechoTemp trechoAnterior = null;
            List<string> queries = new List<string>();
            foreach (var trecho in rotaTrechos)
            {

                // "m" and "DM" stretches get a pacman on their first point with no shift; every
                // other type gets one placed at the distance midpoint.
                if (trecho.Tipo.Equals("m") || trecho.Tipo.Equals("DM"))
                {
                    // When the previous stretch ends before this one starts, this start is pulled
                    // back to the previous end so the points between them are covered. For
                    // example, a previous PtFim of 10 and a PtInicio of 12 gives PtInicio 10; this
                    // changes the loaded stretch object itself.
                    if (trechoAnterior is not null && trechoAnterior.PtFim < trecho.PtInicio)
                        trecho.PtInicio = trechoAnterior.PtFim;

                    var pontoUnico = pontos.Where(x => x.Sequencia >= trecho.PtInicio && x.Sequencia <= trecho.PtFim)
                                           .OrderBy(x => x.Sequencia).FirstOrDefault();

                    queries.Add(AdicionarPacmans(offset, trecho, codigoNovaRota, pontoUnico, 0, 0));
                }
                else
                {
                    // Same gap closing as above, done before the midpoint search so the gap's
                    // points count toward the distance.
                    if (trechoAnterior != null && trechoAnterior.PtFim < trecho.PtInicio)
                        trecho.PtInicio = trechoAnterior.PtFim;

                    var pontosTrecho = pontos.Where(x => x.Sequencia >= trecho.PtInicio && x.Sequencia <= trecho.PtFim);
                    // Total length in metres of the stretch; it is 0 for a single point or for
                    // points with no consecutive Sequencia.
                    double distanciaTotal = CalcularDistanciaTotalTrecho(pontosTrecho);
                    double distanciaMeio = distanciaTotal / 2;
                    double acumulado = 0;

                    PontosRota pontoAnterior = null;
                    PontosRota pontoAtual = null;
                    double distanciaAcumuladaAnterior = 0;

                    // Accumulates segment lengths until it reaches the segment holding the
                    // midpoint. With segments of 30, 50 and 20 m the total is 100 and the middle
                    // is 50; the first segment ends at 30, the second ends at 80, so the second is
                    // chosen with distanciaAcumuladaAnterior 30.
                    foreach (var pontoSegmento in pontosTrecho)
                    {
                        // The segment end is found by Sequencia + 1, so the point just before a
                        // gap in the numbering contributes no segment.
                        var proximoPonto = pontosTrecho.FirstOrDefault(x => x.Sequencia == pontoSegmento.Sequencia + 1);
                        if (proximoPonto != null)
                        {
                            double distanciaAtual = GetDistanciaEntrePontos(pontoSegmento, proximoPonto);
                            double novaDistanciaAcumulada = acumulado + distanciaAtual;

                            if (acumulado <= distanciaMeio && novaDistanciaAcumulada >= distanciaMeio)
                            {
                                pontoAnterior = pontoSegmento;
                                pontoAtual = proximoPonto;
                                distanciaAcumuladaAnterior = acumulado;
                                break;
                            }

                            acumulado = novaDistanciaAcumulada;
                        }
                    }

                    // When no segment is found, for instance for a one-point stretch, no pacman is
                    // added and the stored distance is left as is.
                    if (pontoAnterior != null && pontoAtual != null)
                    {
                        double distanciaSegmentoAtual = GetDistanciaEntrePontos(pontoAnterior, pontoAtual);
                        double distanciaRestante = distanciaMeio - distanciaAcumuladaAnterior;
                        // Share of the chosen segment that lies before the midpoint. In the
                        // 30/50/20 example the remaining distance is 50 − 30 = 20, giving a
                        // proportion of 20 / 50 = 0.4.
                        double proporcao = distanciaRestante / distanciaSegmentoAtual;

                        // The differences are start minus end, scaled by proporcao;
                        // AdicionarPacmans subtracts them from the start point, which moves it
                        // toward the end point. The (int) casts below drop the fractional part,
                        // truncating toward zero.
                        double diffLat = (pontoAnterior.Latitude.Value - pontoAtual.Latitude.Value) * proporcao;
                        double diffLong = (pontoAnterior.Longitude.Value - pontoAtual.Longitude.Value) * proporcao;

                        queries.Add(AdicionarPacmans(offset, trecho, codigoNovaRota, pontoAnterior, (int)diffLat, (int)diffLong));

                        // Rounds to whole metres with halves going away from zero, so 152.5
                        // becomes 153. The stretch distance is rewritten only when this value is
                        // positive, differs from the stored one and is below 100000.
                        int distanciaMetrosArredondada = (int)Math.Round(distanciaTotal, MidpointRounding.AwayFromZero);
                        if (distanciaMetrosArredondada > 0 && trecho.Distancia != distanciaMetrosArredondada && distanciaMetrosArredondada < 100000)
                            connection.Execute($"UPDATE SETORES_ROTAS_TRECHOS SET DISTANCIA = {distanciaMetrosArredondada} WHERE CODIGO = {trecho.Codigo};", transaction: transaction);
                    }
                }
                offset++;
                trechoAnterior = trecho;
            }

            // Statements are sent in groups of 100, each wrapped in one EXECUTE BLOCK. For
            // example, 250 inserts go out as three blocks of 100, 100 and 50; an empty list sends
            // nothing.
            var chunks = SplitList(queries, 100);
            foreach (var chunk in chunks)
            {
                var query = "EXECUTE BLOCK AS BEGIN " + string.Join(string.Empty, chunk) + " END";
                connection.Execute(query, transaction: transaction);
            }
        }

        /// <summary>
        /// Calcula a distancia total de um trecho da rota
        /// </summary>
        /// <param name="pontosTrecho">Pontos do trecho atual</param>
        /// <returns>Retorna a distancia em metros do trecho</returns>
        private static double CalcularDistanciaTotalTrecho(IEnumerable<PontosRota> pontosTrecho)
        {
            // Sums the distance from each point to the point whose Sequencia is one higher within
            // the same set. The last point, and any point without such a successor, adds nothing;
            // an empty set gives 0.
            double distanciaTotal = 0;
            foreach (var pontoSegmento in pontosTrecho)
            {
                var proximoPonto = pontosTrecho.FirstOrDefault(x => x.Sequencia == pontoSegmento.Sequencia + 1);
                if (proximoPonto != null)
                {
                    distanciaTotal += GetDistanciaEntrePontos(pontoSegmento, proximoPonto);
                }
            }
            return distanciaTotal;
        }

        /// <summary>
        /// Calcula a distancia entre dois pontos no mapa
        /// </summary>
        /// <param name="pontoInicialSegmentoPacman">Ponto inicial do mapa</param>
        /// <param name="pontoFinalSegmentoPacman">Ponto final do mapa</param>
        /// <returns>Retorna a distancia em metros entre os dois pontos informados</returns>
        private static double GetDistanciaEntrePontos(PontosRota pontoInicialSegmentoPacman, PontosRota pontoFinalSegmentoPacman) =>
            DistanciaGPS.LeiCosenos(pontoInicialSegmentoPacman.Latitude.Value, pontoInicialSegmentoPacman.Longitude.Value,
                                    pontoFinalSegmentoPacman.Latitude.Value, pontoFinalSegmentoPacman.Longitude.Value);

        /// <summary>
        /// Retorna o tipo do pacman conforme o tipo do trecho
        /// </summary>
        /// <param name="tipo">Tipo do trecho</param>
        /// <returns>Retorna o descritivo do pacman</returns>
        private string GetTipoPacman(string tipo)
        {
            // "m" gives Manual and "c" gives Coleta; every other type, including "d" and "DM",
            // falls back to Deslocamento.
            var tipoColeta = TipoColeta.Deslocamento;
            if (tipo == "m")
                tipoColeta = TipoColeta.Manual;
            if (tipo == "c")
                tipoColeta = TipoColeta.Coleta;
            return tipoColeta.Descricao();
        }

        /// <summary>
        /// Monta a query para criar o pacman
        /// </summary>
        /// <param name="index">Ordem dos trechos</param>
        /// <param name="trecho">Trecho atual</param>
        /// <param name="codigoNovaRota">Codigo do mapa atual</param>
        /// <param name="pontoInicial">Ponto inicial do mapa</param>
        /// <param name="diferencaLatitude">Deslocamento aplicado à latitude do ponto inicial</param>
        /// <param name="diferencaLongitude">Deslocamento aplicado à longitude do ponto inicial</param>
        /// <returns>Retorna a query montada</returns>
        private string AdicionarPacmans(int index, SetorRotaTrechoTemp trecho, int codigoNovaRota, PontosRota pontoInicial, int diferencaLatitude, int diferencaLongitude)
        {
            var tipoPacman = GetTipoPacman(trecho.Tipo);
            // Values are placed into the SQL text with String.Format, and apostrophes are stripped
            // from the street fields so they cannot close the quoted literals. RAIO is fixed at
            // 20, and each pacman starts with CUMPRIDO 'F' and ATIVO 'T'.
            var queryInserirPacman = @"INSERT INTO SETORES_ROTAS_PACMAN (CODIGOROTA, SEQUENCIA, RUA, TRANSVERSAL_INICIO, TRANSVERSAL_FIM, TIPO, RAIO,
                            LATITUDE, LONGITUDE, CODIGOTRECHO, CUMPRIDO, DATAHORA, ATIVO)
                         VALUES ({0}, {1}, '{2}', '{3}', '{4}',
                            '{5}', 20, {6}, {7},
                            {8}, 'F', NULL, 'T');";

            // Coordinates are the start point minus the given differences, so the manual branch,
            // which passes 0 and 0, places the pacman exactly on the point.
            return String.Format(queryInserirPacman,
                   codigoNovaRota, index,
                   trecho.Rua.Replace("'", ""), trecho.TransversalInicio.Replace("'", ""),
                   trecho.TransversalFim.Replace("'", ""), tipoPacman,
                   pontoInicial.Latitude - diferencaLatitude, pontoInicial.Longitude - diferencaLongitude,
                   trecho.Codigo);
        }

        /// <summary>
        /// Obtem os pontos da rota temporaria
        /// </summary>
        /// <param name="codigoRota">Codigo da rota</param>
        /// <returns>Retorna as informações dos pontos da rota</returns>
        private IEnumerable<PontosRota> CarregarRotaTemp(int codigoRota)
        {
            // Loads the route's temp points. The list must not be empty, because pontos.First()
            // below throws on an empty list.
            List<SetorRotaTrechoPontoTemp> pontos = Repositorio.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarRotaPontoTemp(codigoRota)).ToList();
            // The temp route is loaded by the same code only to read CodigoNovaRota, which is
            // copied onto every point.
            var setorRotaTemp = Repositorio.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorRotaTempPorCodigo(codigoRota),
                temp => temp.SetorRotaTrechoTemp,
                temp => temp.Setor).FirstOrDefault();

            int? codigoNovaRota = null;
            if (setorRotaTemp.CodigoNovaRota.HasValue)
                codigoNovaRota = setorRotaTemp.CodigoNovaRota.Value;

            // The index passed in is the load position. DistinctBy keeps the first point loaded
            // for each Sequencia; the list is ordered by Codigo here and by Sequencia on return.
            var pontosRota = pontos.Select((r, index) => new PontosRota(r.Codigo, codigoRota, codigoNovaRota, r.Sequencia, r.Latitude, r.Longitude, index))
                                   .DistinctBy(m => new { m.Sequencia })
                                   .OrderBy(x => x.Codigo)
                                   .ToList();

            // Stretches are loaded by the first point's route code, then narrowed to codigoRota in
            // the lookup below.
            var trecho = Repositorio.CarregarPorEspecificacoes(
                EspecificacaoEditorRotas.CarregarRotaTrechoTemp(pontos.First().CodigoRota))
                .ToList();

            pontosRota.ForEach(p =>
            {
                // Each point takes the data of the first stretch whose PtInicio..PtFim range
                // contains its Sequencia. Points that no stretch covers are left unchanged.
                var trechoPonto = trecho.FirstOrDefault(x => x.CodigoRota == codigoRota && p.Sequencia >= x.PtInicio && p.Sequencia <= x.PtFim);
                if (trechoPonto is not null)
                {
                    // An unknown type leaves TipoClassificacao unset and clears Tipo on the
                    // stretch object itself.
                    if (trechoPonto.Tipo == "m")
                        p.TipoClassificacao = TipoColeta.Manual.Descricao();
                    else if (trechoPonto.Tipo == "d")
                        p.TipoClassificacao = TipoColeta.Deslocamento.Descricao();
                    else if (trechoPonto.Tipo == "c")
                        p.TipoClassificacao = TipoColeta.Coleta.Descricao();
                    else
                        trechoPonto.Tipo = string.Empty;
                    p.TransversalInicio = trechoPonto.TransversalInicio;
                    p.TransversalFim = trechoPonto.TransversalFim;
                    p.Rua = trechoPonto.Rua;
                    p.PacmanAtivo = trechoPonto.PacmanAtivo;
                    p.PossuiGeocode = trechoPonto.PossuiGeocode;
                    // A null stretch distance becomes 0, and only the exact text "T" makes
                    // DentroSetor true.
                    p.Distancia = trechoPonto.Distancia ?? 0;
                    p.DentroSetor = trechoPonto.DentroSetor == "T";
                    p.CodigoTrecho = trechoPonto.Codigo;
                }
            });
            return pontosRota.OrderBy(x => x.Sequencia);
        }

        /// <summary>
        /// Converte a List passada para um List<List<T>> com o tamanho passado
        /// </summary>
        /// <param name="oldList"></param>
        /// <param name="nSize"></param>
        /// <returns></returns>
        public static List<List<string>> SplitList(List<string> oldList, int nSize = 30)
        {
            // Splits the list into consecutive ranges of at most nSize items. For example, 7 items
            // with nSize 3 give lists of 3, 3 and 1, and an empty input gives an empty result.
            // nSize must be above zero for the loop to advance.
            List<List<string>> newList = new List<List<string>>();
            for (int i = 0; i < oldList.Count; i += nSize)
                newList.Add(oldList.GetRange(i, Math.Min(nSize, oldList.Count - i)));

            return newList;
        }
    }
}
