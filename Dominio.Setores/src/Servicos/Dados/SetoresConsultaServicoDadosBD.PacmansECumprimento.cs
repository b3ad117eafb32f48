/*
 * Read-side queries for sectors and their pacmans, all run through the class's `_servicoBD` and
 * `_repositoryDapper` fields. Two private helpers find a completed collection pacman before or
 * after a given one on the same route. The OData loaders for alarms and justifications log any
 * exception and return an empty list instead of throwing. The sector loader fills each area's
 * coordinates under the shared `locker`. The pacman totals come from a SQL string built only from
 * digit-only sector codes.
 */
using Contexto.Setores.Entidades;
using Dominio.Setores.Contratos.Dados;
using Dominio.Setores.Especificacao;
using Dominio.Setores.ObjetoValor;
using Dominio.Setores.Traducao;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Setores.DB;
using System.Linq.Expressions;
using System.Web.Http.OData.Query;
using Dominio.Setores.Enumeradores;
using contexto = Contexto.Setores;

namespace Dominio.Setores.Servicos.Dados
{
    internal partial class SetoresConsultaServicoDadosBD : ISetoresConsultaServicoDados, IDisposable
    {
        #region Métodos Privados

        /// <summary>
        /// Carrega o Pacman que o usuario passou
        /// Em seguida carrega o Pacman que tem a sequencia menor
        /// </summary>
        /// <param name="pacman"></param>
        /// <returns></returns>
        private SetorRotaPacman CarregarPacmanSequenciaMenor(SetorRotaPacman pacman)
        {
            // Route pacmans are joined to their completion records by pacman code, so only pacmans
            // with a completion row can match.
            var setoresRotaPacman = _servicoBD.CarregarTodos<SetorRotaPacman>().AsQueryable();
            var setorCumprimentoPacman = _servicoBD.CarregarTodos<SetorCumprimentoPacman>().AsQueryable();

            // The description is computed once outside the query, so the filter compares `Tipo` to
            // a fixed string.
            var tipoColeta = TipoColeta.Coleta.Descricao();

            // No ordering is applied, so the result is the first matching row in source order, or
            // null when none match. For a pacman with sequence 5 on route 10, only sequences 1 to
            // 4 of route 10 qualify.
            return (from pac in setoresRotaPacman
                    join pcTela in setorCumprimentoPacman on pac.Codigo equals pcTela.CodigoPacman
                    where pac.CodigoRota == pacman.CodigoRota
                          && pac.Sequencia < pacman.Sequencia
                          && pcTela.Cumprido.Equals("T")
                          && pac.Tipo == tipoColeta
                    select new SetorRotaPacman
                    {
                        // The route fields come from the route pacman, but `DataHora` comes from
                        // the completion record.
                        CodigoRota = pac.CodigoRota,
                        Sequencia = pac.Sequencia,
                        Tipo = pac.Tipo,
                        Latitude = pac.Latitude,
                        Longitude = pac.Longitude,
                        Raio = pac.Raio,
                        CodigoTrecho = pac.CodigoTrecho,
                        Cumprido = pac.Cumprido,
                        DataHora = pcTela.DataHora
                    }).FirstOrDefault();
        }

        /// <summary>
        /// Carrega o Pacman que o usuario passou
        /// Em seguida carrega o Pacman que tem a sequencia maior
        /// </summary>
        /// <param name="pacman"></param>
        /// <returns></returns>
        private SetorRotaPacman CarregarPacmanSequenciaMaior(SetorRotaPacman pacman)
        {
            var setoresRotaPacman = _servicoBD.CarregarTodos<SetorRotaPacman>().AsQueryable();
            var setorCumprimentoPacman = _servicoBD.CarregarTodos<SetorCumprimentoPacman>().AsQueryable();

            var tipoColeta = TipoColeta.Coleta.Descricao();

            // Mirrors the helper above with the comparison reversed. For a sequence of 5, only
            // sequences 6 and up qualify, and the first match in source order is returned.
            return (from pac in setoresRotaPacman
                    join pcTela in setorCumprimentoPacman on pac.Codigo equals pcTela.CodigoPacman
                    where pac.CodigoRota == pacman.CodigoRota
                          && pac.Sequencia > pacman.Sequencia
                          && pcTela.Cumprido.Equals("T")
                          && pac.Tipo == tipoColeta
                    select new SetorRotaPacman
                    {
                        CodigoRota = pac.CodigoRota,
                        Sequencia = pac.Sequencia,
                        Tipo = pac.Tipo,
                        Latitude = pac.Latitude,
                        Longitude = pac.Longitude,
                        Raio = pac.Raio,
                        CodigoTrecho = pac.CodigoTrecho,
                        Cumprido = pac.Cumprido,
                        DataHora = pcTela.DataHora
                    }).FirstOrDefault();
        }
        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Carrega informações do veiculo alarme para retornar via odata
        /// </summary>
        /// <param name="queryOptions"></param>
        /// <returns></returns>
        public IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmes(ODataQueryOptions queryOptions)
        {
            IEnumerable<VeiculoAlarme> alarmes;

            try
            {
                // Also loads each alarm's `AlarmesEventos` and their `DispositivosEventos`, so
                // callers can read events and devices from the result.
                alarmes = _servicoBD.CarregarPorODataQuery<VeiculoAlarme>(queryOptions,
                    t => t.AlarmesEventos,
                    t => t.AlarmesEventos.DispositivosEventos);

            }
            catch (Exception ex)
            {
                // A failure is logged and turned into an empty list, so callers cannot tell an
                // error from a query with no matches.
                Logger.Error(ex);
                alarmes = new List<VeiculoAlarme>();
            }

            return alarmes;
        }

        /// <summary>
        /// Carrega a lista de justificativas
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Justificativas> CarregarJustificativas(ODataQueryOptions queryOptions)
        {
            try
            {
                // `ToList` runs the query inside the `try`, so errors raised while enumerating are
                // also logged and turned into an empty list.
                return _servicoBD.CarregarPorODataQuery<Justificativas>(queryOptions).ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Justificativas>();
            }
        }

        /// <summary>
        /// Carrega os setores os seus codigo e áreas com suas respectivas coordenadas, caso o código de setor for maior que zero
        /// </summary>
        /// <param name="codigoSetor">Código do setor</param>
        /// <returns></returns>
        public IEnumerable<Setor> CarregarSetorAreasECoordenadas(int codigoSetor)
        {
            // Areas are loaded along with each sector. Their coordinates are filled in below, with
            // one query per area.
            var setores = _servicoBD.CarregarPorEspecificacoes<Setor>(SetoresEspecificacao
                .CarregarTodosSetores(codigoSetor), t => t.Areas).ToList();

            setores.SelectMany(s => s.Areas).AsParallel().ForAll((a) =>
            {
                // The lock lets only one parallel worker use `_servicoBD` at a time, so the
                // coordinate queries run one after another.
                lock (locker)
                {
                    // Coordinates are sorted by `Codigo`, which sets the order in which each
                    // area's points are returned.
                    a.Coordenadas = _servicoBD
                    .CarregarPorEspecificacoes<SetorAreaCoordenada>(SetoresEspecificacao.CarregarCoordenadaPorArea(a.Codigo))
                    .OrderBy(c => c.Codigo).ToList();
                }
            });

            return setores;
        }

        /// <summary>
        /// Carrega os dados de Setor_Cumprimento de um setor spefícico e de uma data em especifica
        /// </summary>
        /// <param name="codigoSetor">código do setor</param>
        /// <param name="dtCumprimento">data de cumprimento</param>
        /// <returns></returns>
        public IEnumerable<SetorCumprimento> CarregarSetoresCumprimento(int codigoSetor, DateTime dtCumprimento)
        {
            var setorCumprimentoQueryable = _servicoBD.CarregarTodos<SetorCumprimento>().AsQueryable();

            // Dates are compared for exact equality, so a stored value that has a time part will
            // not match a date-only `dtCumprimento`.
            return setorCumprimentoQueryable.Where(sc =>
                    sc.CodigoSetor == codigoSetor && sc.DataCumprimento == dtCumprimento).ToList();
        }

        /// <summary>
        /// Carrega os pacmans dos setores recebidos quantos foram queimados e quantos são.
        /// </summary>
        /// <param name="setores">Setores</param>
        /// <param name="data">Data</param>
        /// <returns></returns>
        public IEnumerable<PacmanQuery> CarregarPacmansSetores(string setores, DateTime data)
        {
            // Keeps only trimmed, non-empty, digit-only tokens, so only numbers reach the `IN`
            // list. For example, "12, 7,abc,,3" becomes "12,7,3", and a null input is treated as
            // an empty string.
            var codigosSetores = string.Join(",", (setores ?? string.Empty).Split(',')
                .Select(s => s.Trim())
                .Where(s => s.Length > 0 && s.All(char.IsDigit)));

            // `TOTALPACMANS` counts every joined pacman row. `PACMANSQUEIMADOS` counts only rows
            // where `CUMPRIDO` is 'T', because the `CASE` yields null otherwise and `COUNT` skips
            // nulls. Only active pacmans of type 'DS' are counted. The date is written as
            // yyyy-MM-dd, for example '2020-03-07'.
            string sql =
                $@"SELECT SC.CODIGOSETOR, COUNT(SRP.CODIGO) TOTALPACMANS, 
                            COUNT(CASE WHEN SCP.CUMPRIDO = 'T' THEN 1 END) PACMANSQUEIMADOS
                        FROM SETORES_CUMPRIMENTO SC
                        JOIN SETORES_CUMPRIMENTO_PACMAN SCP ON SC.CODIGO = SCP.CODIGOCUMPRIMENTO
                        JOIN SETORES_ROTAS_PACMAN SRP ON SRP.CODIGO = SCP.CODIGOPACMAN   
                        WHERE SC.DATA_CUMPRIMENTO = '{data:yyyy-MM-dd}' AND SC.CODIGOSETOR IN ({codigosSetores}) 
                        AND SRP.ATIVO = 'T' AND SRP.TIPO = 'DS'
                        GROUP BY SC.CODIGOSETOR";

            // Returns one row per sector that has matching rows. Sectors with no matching pacmans
            // on that date are absent from the result.
            return _repositoryDapper.GetList<PacmanQuery>(sql);
        }
        #endregion
    }
}
