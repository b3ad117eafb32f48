/*
 * Loads setor data for display: obstructed-road occurrences with their photos and status icon,
 * group history, pacman occurrences, latest vehicle reports, area coordinates, route completions
 * and trena history for charts. Most methods build SQL text with the values written into it, run
 * it through _repositoryDapper.GetList and then group or map the rows in memory. The others query
 * through _servicoBD with specifications from SetoresEspecificacao. The trena chart runs
 * CarregarViagensTrena, then GetDataFim, then CarregarDadosTrenaHistorico, while the area loader
 * uses the shared locker to serialize _servicoBD calls made from parallel workers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Comum.DB;
using Contexto.Setores.DB;
using Contexto.Setores.Entidades;
using Dominio.Comum.ObjetoValor;
using Dominio.Setores.Contratos.Dados;
using Dominio.Setores.Especificacao;
using Dominio.Setores.Query;
using Dominio.Setores.Entidades;
using Dominio.Setores.Repositorios;
using InfraEstrutura;
using InfraEstrutura.Geral.Dominio.Contexto;
using Dominio.Setores.ObjetoValor;
using InfraEstrutura.Dapper;
using Dominio.Setores.ObjetoValor.Eventos;
using Dominio.Setores.Base;
using System.Linq.Expressions;
using System.Configuration;
using Dominio.Setores.Enumeradores;

namespace Dominio.Setores.Servicos.Dados
{
    internal partial class SetoresConsultaServicoDadosBD : ISetoresConsultaServicoDados, IDisposable
    {
        #region Métodos Privados
        /// <summary>
        /// Takes a comma-separated list of setor-realizado codes and returns one ViaObstruida per
        /// occurrence code, each with every photo row found for it.
        /// </summary>
        public IEnumerable<ViaObstruida> CarregarViaObstruida(string codigosSetoresRealizados)
        {
            // Null counts as empty, and entries that do not parse as int are dropped, so " 12,
            // abc,7" becomes "12,7" before it goes into the IN clause.
            var codigos = string.Join(",", (codigosSetoresRealizados ?? string.Empty).Split(',')
                .Select(c => c.Trim())
                .Where(c => { int valor; return int.TryParse(c, out valor); }));

            // The occurrence must fall inside the realized period, or after its start when the
            // period is still open (no DATAHORA_FIM). The pacman point comes from the trecho
            // itself when PACMAN_ATIVO is 'T', or from the route point whose sequence equals the
            // trecho start when it is 'F'. The query returns one row per photo, so occurrence
            // fields repeat.
            var sql = @"SELECT DISTINCT O.CODIGO CODIGO
                                     , O.DATA_OCORRENCIA DATAHORA
                                     , O.DESCRICAO DESCRICAO
                                     , R.DESCRICAO ROTA
                                     , T.SEQUENCIA TRECHO
                                     , V.IDENTIFICADOR VEICULO
                                     , F.CODIGO CODIGOFOTO
                                     , F.IDENTIFICADOR
                                     , P.LATITUDE
                                     , P.LONGITUDE
                                     , T.PACMAN_ATIVO PACMAN
                                     , T.TIPO
                                     , SCP.CUMPRIDO PACMANCUMPRIDO
                         FROM OCORRENCIAS_NAVEGADOR O
                         JOIN SETORES_ROTAS R ON O.CODIGOROTA = R.CODIGO
                         JOIN SETORES_ROTAS_TRECHOS T ON O.CODIGOTRECHO = T.CODIGO
                         JOIN SETORES_REALIZADOS SR ON O.CODIGOSETOR = SR.CODIGOSETOR AND 
                            ((SR.DATAHORA_FIM IS NULL AND SR.DATAHORA_INICIO <= O.DATA_OCORRENCIA) 
                                OR O.DATA_OCORRENCIA BETWEEN SR.DATAHORA_INICIO AND SR.DATAHORA_FIM)
                         JOIN VEICULOS V ON SR.CODIGOVEICULO = V.CODIGO
                         JOIN OCORRENCIAS_NAVEGADOR_FOTO F ON O.CODIGO = F.CODIGO_OCORRENCIA_NAVEGADOR
                         JOIN SETORES_CUMPRIMENTO SC ON SC.DATA_CUMPRIMENTO = SR.DATA_EXECUCAO AND SC.CODIGOSETOR = SR.CODIGOSETOR
                         LEFT JOIN SETORES_ROTAS_PACMAN P ON (T.PACMAN_ATIVO = 'T' AND P.CODIGOTRECHO = T.CODIGO) OR 
                            (T.PACMAN_ATIVO = 'F' AND T.PT_INICIO = P.SEQUENCIA AND T.CODIGOROTA = P.CODIGOROTA)
                         LEFT JOIN SETORES_CUMPRIMENTO_PACMAN SCP ON SCP.CODIGOPACMAN = P.CODIGO AND SCP.CODIGOCUMPRIMENTO = SC.CODIGO
                         WHERE SR.CODIGO IN (" + codigos + ")";

            var viasBd = _repositoryDapper.GetList<ViaObstruidaDapper>(sql, null, true);

            string endpoint = ConfigurationManager.AppSettings["EndpointExternoNavegador"];

            // Rows are grouped by occurrence code and the header fields come from the first row.
            // An occurrence with two photo rows becomes one item whose Fotos has two entries. The
            // sequence is not materialized, so GetIcone and the URL building run only when the
            // caller enumerates it.
            return viasBd.GroupBy(x => x.Codigo)
                .Select(x => new ViaObstruida()
                {
                    Codigo = x.Key,
                    DataHora = x.First().DataHora.ToString("dd/MM/yyyy HH:mm:ss"),
                    Descricao = x.First().Descricao,
                    Rota = x.First().Rota,
                    Trecho = "Trecho " + x.First().Trecho,
                    Veiculo = x.First().Veiculo,
                    Icone = GetIcone(x.First()),
                    Latitude = x.First().Latitude,
                    Longitude = x.First().Longitude,
                    Fotos = x.Select(f => new ViaObstruidaFoto()
                    {
                        Codigo = f.CodigoFoto,
                        Identificador = f.Identificador,
                        Foto = $"{endpoint}/Ocorrencia?codigoOcorrencia={x.Key}&identificador={f.Identificador}"
                    }).ToList()
                });
        }

        /// <summary>
        /// Checks in order. The icon is yellow when pacman is off ("F") or the trecho type is
        /// Deslocamento, green when the pacman point is marked done ("T"), and red otherwise. Red
        /// also covers a null PacmanCumprido when the left join found no completion row.
        /// </summary>
        private string GetIcone(ViaObstruidaDapper viaObstruidaDapper)
        {
            TipoIconeViaObstruida icone;

            if (viaObstruidaDapper.Pacman.Equals("F") || viaObstruidaDapper.Tipo.Equals(TipoColeta.Deslocamento))
                icone = TipoIconeViaObstruida.Amarelo;
            else if ("T".Equals(viaObstruidaDapper.PacmanCumprido))
                icone = TipoIconeViaObstruida.Verde;
            else
                icone = TipoIconeViaObstruida.Vermelho;

            return icone.Descricao();
        }

        /// <summary>
        /// Loads group history for the distinct non-null group and setor codes of the events. Any
        /// exception is logged and an empty list is returned, which also discards batches that were
        /// already loaded.
        /// </summary>
        private IEnumerable<SetorGrupoSetorHistorico> CarregarSetorGrupoSetorHistorico(IEnumerable<SetorEvento> setores)
        {
            try
            {
                var grupos = setores.Select(x => x.CodigoGrupoSetor).Where(x => x.HasValue).Distinct();
                var codigosSetores = setores.Select(x => x.CodigoSetor).Where(x => x.HasValue).Distinct();

                // Setor codes are queried 1500 at a time, while every group code goes into each
                // query. For 3200 codes the loop runs at cont 0, 1500 and 3000, giving batches of
                // 1500, 1500 and 200.
                int cont = 0, toTake = 1500;
                List<SetorGrupoSetorHistorico> historicos = new List<SetorGrupoSetorHistorico>();
                // codigosSetores is a deferred query, so Count() re-enumerates setores on each
                // pass. With no non-null setor codes the loop never runs and the result is empty.
                while (cont < codigosSetores.Count())
                {
                    IEnumerable<int?> currentSetores = codigosSetores.Skip(cont).Take(toTake);
                    var sql = $@"SELECT SGSH.DATAHORA_ATIVACAO AS DATAATIVACAO, SGSH.DATAHORA_REMOCAO AS DATAREMOCAO, SGSH.EXIBE_SETORES AS EXIBESETORES,
                                SG.CODIGO CODIGOGRUPO, OS.CODIGOSETOR
                            FROM SETORES_GRUPOS_SETORES_HIST SGSH 
	                        INNER JOIN OPERACOES_SETORES OS ON OS.CODIGO = SGSH.CODIGOSETOROPERACAO
	                        INNER JOIN SETORES_GRUPOS SG ON SG.CODIGO = SGSH.CODIGOGRUPO 
                            WHERE SG.CODIGO IN ({string.Join(",", grupos)})
	                            AND OS.CODIGOSETOR IN ({string.Join(",", currentSetores)})";

                    historicos.AddRange(_repositoryDapper.GetList<SetorGrupoSetorHistorico>(sql, null, true));

                    cont += toTake;
                }

                return historicos;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<SetorGrupoSetorHistorico>();
            }
        }

        /// <summary>
        /// The time of day is stripped from the date, and the occurrence is loaded with its
        /// OcorrenciaPacmans. The result is null when nothing matches.
        /// </summary>
        public Ocorrencia CarregarOcorrenciasPacman(int codigoSetor, DateTime data)
        {
            return _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarOcorrenciaPorSetorEData(codigoSetor, data.Date),
                new Expression<Func<Ocorrencia, object>>[]
            {
                x => x.OcorrenciaPacmans
            }).FirstOrDefault();
        }

        /// <summary>
        /// A null or empty input is returned unchanged. Otherwise the reports are reloaded for the
        /// distinct vehicle codes and control values and built fresh from the query rows.
        /// </summary>
        public IEnumerable<UltimoApontamento> CarregarUltimosApontamentos(IEnumerable<UltimoApontamento> setores)
        {
            if (setores != null && setores.Any())
            {
                // The vehicle list and the quoted control list fill the two placeholders of
                // QueryUltimosApontamentos. Single quotes are doubled, so a control "a'b" becomes
                // 'a''b', and a null control becomes ''.
                string sql = string.Format(Query.Query.QueryUltimosApontamentos,
                    string.Join(",", setores.Select(x => x.CodigoVeiculo).Distinct()),
                    string.Join(",", setores.Select(x => "'" + x.Controle?.Replace("'", "''") + "'").Distinct().ToList())
                );


                var setoresQuery = _repositoryDapper.GetList<StatusSetorQuery>(sql, null, true);
                // Sessao from the query row becomes Controle, and a null query result gives null.
                return setoresQuery?.Select(x => new UltimoApontamento()
                {
                    CodigoVeiculo = x.CodigoVeiculo,
                    Controle = x.Sessao,
                    StatusSetor = new StatusSetor(x)
                });
            }

            return setores;
        }

        /// <summary>
        /// Keeps rows whose setor has no specific-agenda entry, or has one dated today. A setor
        /// whose only entry is for tomorrow is dropped.
        /// </summary>
        private IEnumerable<GridSetoresContestacao> VerificaSetoresContestacaoAgendaEspecificaSetores(IEnumerable<GridSetoresContestacao> lista)
        {
            var codigoSetores = lista.Select(x => x.CodigoSetor).Distinct();
            var result = CarregarAgendaEspecificaSetores(codigoSetores);
            return lista.Where(c => !result.Select(d => d.CodigoSetor).Contains(c.CodigoSetor) || result.Any(d => d.CodigoSetor == c.CodigoSetor && d.Data == DateTime.Now.Date));

        }
        #endregion

        #region Métodos

        /// <summary>
        /// Loads the setor with its Areas, then fills each area's coordinates. The areas are split
        /// with Partition(30) and the chunks are processed in parallel.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresAreasECoordenadasPorCodigoSetor(int codigoSetor)
        {
            var setores = _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarSetorPorCodigo(codigoSetor),
                new Expression<Func<Setor, object>>[] { s => s.Areas }).ToList();

            setores
                .SelectMany(s => s.Areas)
                .ToList()
                .Partition(30)
                .AsParallel()
                .ForAll(a =>
                {
                    IList<IGrouping<int, SetorAreaCoordenada>> coords = null;

                    // The database call runs under locker, so only one chunk queries at a time.
                    // Grouping results by area and assigning them to areas is what runs
                    // concurrently.
                    lock(locker)
                    {
                        coords = _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarCoordenadaPorArea(a.Select(x => x.Codigo)))
                            .GroupBy(c => c.CodigoArea)
                            .ToList();
                    }

                    a.AsParallel()
                    .ForAll(area =>
                    {
                        // Coordinates are ordered by code. An area with no coordinates gets null,
                        // not an empty list.
                        area.Coordenadas = coords.FirstOrDefault(b => b.Key == area.Codigo)?
                            .OrderBy(x => x.Codigo)
                            .ToList();
                        // Cleared so the returned areas no longer refer back to their setor.
                        area.Setor = null;
                    });
                });

            return setores;
        }

        /// <summary>
        /// Returns the route completions of a setor on the date part of the given day. For each
        /// completion, a further query fills Pacmans.
        /// </summary>
        public IEnumerable<CumprimentoSetor> CarregarCumprimentosSetor(int codigoSetor, DateTime data)
        {
            var sql = $@"SELECT SC.CODIGO, SR.DESCRICAO
                         FROM SETORES_CUMPRIMENTO SC
                         JOIN SETORES_ROTAS SR ON SR.CODIGO = SC.CODIGOROTA
                         WHERE SC.CODIGOSETOR = {codigoSetor} AND SC.DATA_CUMPRIMENTO = '{data:yyyy-MM-dd}';";
                         
            var setores = _repositoryDapper.GetList<CumprimentoSetor>(sql, null, true);
            if (setores != null && setores.Any())
                setores.ToList().ForEach(x => x.Pacmans = this.CarregarPacmansCumprimentoPorSetorCumprimento(x.Codigo));

            return setores;
        }

        /// <summary>
        /// Returns the vehicle's trena history within the span of the realized setor's trips,
        /// sorted by DataHora. The result is empty when the setor has no trips.
        /// </summary>
        public IEnumerable<HistoricoTrena> CarregarDadosGraficoTrena(int codigoSetorRealizado, int codigoVeiculo, DateTime dataInicio, DateTime? dataFim)
        {
            var viagens = CarregarViagensTrena(codigoSetorRealizado);
            if (viagens == null || !viagens.Any())
                return new List<HistoricoTrena>();

            // Min and Max skip null values. With trips 08:00–10:00 and 11:00–(open), the start is
            // 08:00 and the end is 10:00.
            var minViagem = viagens.Min(x => x.DataHoraInicio);
            dataFim = GetDataFim(dataFim, viagens.Max(x => x.DataHoraFim));

            // dataInicio is used only when no trip has a start time.
            DateTime inicio = minViagem != null ? minViagem.Value : dataInicio;
            var historicos = CarregarDadosTrenaHistorico(codigoVeiculo, inicio, new DateTime?(dataFim.Value)).ToList();

            return historicos.OrderBy(x => x.DataHora);
        }

        /// <summary>
        /// The trip end takes priority over the passed end, and the current time is used when both
        /// are null.
        /// </summary>
        private DateTime? GetDataFim(DateTime? fimMacro, DateTime? fimViagens)
        {
            if (fimViagens != null)
                return fimViagens;
            if (fimMacro != null)
                return fimMacro;
            return DateTime.Now;
        }

        /// <summary>
        /// Reads tracking rows for the vehicle within an inclusive BETWEEN window, with a null end
        /// meaning now. TRENADELTA comes from the info row with identifier '54', or 0 when that row
        /// is absent.
        /// </summary>
        private IEnumerable<HistoricoTrena> CarregarDadosTrenaHistorico(int codigoVeiculo, DateTime dataInicio, DateTime? dataFim)
        {
            dataFim = dataFim ?? DateTime.Now;
            var sql = $@"SELECT RH.CODIGO, RH.TRENA, COALESCE(RHI.VALOR, 0) TRENADELTA, RH.DATAHORA 
                                 FROM RASTREAMENTO_HISTORICO RH
                                 LEFT JOIN RASTREAMENTO_HISTORICO_INFO RHI ON RHI.CODIGOHISTORICO = RH.CODIGO AND RHI.IDENTIFICADOR = '54'
                                 WHERE RH.CODIGOVEICULO = {codigoVeiculo} AND RH.DATAHORA BETWEEN '{dataInicio:yyyy-MM-dd HH:mm:ss}' AND '{dataFim:yyyy-MM-dd HH:mm:ss}'
                                 ORDER BY RH.DATAHORA_GMT";

            return _repositoryDapper.GetList<HistoricoTrena>(sql, null, true);
        }

        /// <summary>
        /// Returns the start and end times of the trips of one realized setor, ordered by start.
        /// </summary>
        private IEnumerable<SetoresColeta> CarregarViagensTrena(int codigoSetorRealizado)
        {
            var sql = $@"SELECT DATAHORA_INICIO DATAHORAINICIO, DATAHORA_FIM DATAHORAFIM 
                                FROM SETORES_COLETA SC
                                WHERE CODIGOSETORREALIZADO = {codigoSetorRealizado}";

            var viagens = _repositoryDapper.GetList<SetoresColeta>(sql, null, true);
            return viagens.OrderBy(x => x.DataHoraInicio);
        }

        /// <summary>
        /// Reads trena history for an explicit window, without looking at any trip periods.
        /// </summary>
        public IEnumerable<HistoricoTrena> CarregarDadosTrena(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            return CarregarDadosTrenaHistorico(codigoVeiculo, dataInicio, new System.DateTime?(dataFim));
        }

        #endregion
    }
}
