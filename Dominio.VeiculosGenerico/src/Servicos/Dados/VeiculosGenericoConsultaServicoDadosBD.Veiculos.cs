using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.OData.Query;
using AutoMapper;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.Comum.ObjetoValor;
using Dominio.VeiculosGenerico.Contratos.Dados;
using Dominio.VeiculosGenerico.Enumeradores;
using Dominio.VeiculosGenerico.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using EstatisticosAvlsSessoes = Contexto.Comum.Entidades.EstatisticosAvlsSessoes;

namespace Dominio.VeiculosGenerico.Servicos.Dados
{
    public partial class VeiculosGenericoConsultaServicoDadosBD : IVeiculosGenericoConsultaServicoDados, IDisposable
    {
        #region Grid de veículos

        /// <summary>
        /// Vehicles and groups are read with one query each and matched in memory, rather than with
        /// one group query per vehicle. Rows carry no position data; that comes from
        /// CarregarUltimosPeriodicos.
        /// </summary>
        public IEnumerable<VeiculoItemGrid> CarregarVeiculosParaGrid()
        {
            var veiculos = ConsultarVeiculosGrid(null);
            var grupos = ConsultarGruposControle(null);

            // A vehicle with no group gets an empty GrupoControle list, and its grid group code
            // and description stay unset.
            veiculos.ForEach(v => PreencherGruposControle(v, grupos));
            return veiculos;
        }

        public IEnumerable<VeiculoPeriodico> CarregarUltimosPeriodicos()
        {
            return ConsultarUltimosPeriodicos(null);
        }

        /// <summary>
        /// Um veículo do grid já com a última posição do dispositivo, os grupos de controle, as
        /// operações vinculadas e o total de alarmes pendentes; nulo quando o veículo não está no grid.
        /// </summary>
        public VeiculoItemGrid CarregarVeiculoComPeriodicos(int codigoVeiculo)
        {
            // Code 0 returns null before any query runs.
            if (codigoVeiculo == 0)
                return null;

            var veiculo = ConsultarVeiculosGrid(codigoVeiculo).FirstOrDefault();
            if (veiculo == null)
                return null;

            PreencherGruposControle(veiculo, ConsultarGruposControle(codigoVeiculo));

            // A vehicle may have several active links, each with its own periodic. Only the
            // periodic for the link the grid chose (the latest activation) is used.
            var periodico = ConsultarUltimosPeriodicos(codigoVeiculo).FirstOrDefault(p => p.CodigoVeiculoDispositivo == veiculo.CodigoVeiculoDispositivo);
            if (periodico != null)
                veiculo = Mapper.Map<VeiculoPeriodico, VeiculoItemGrid>(periodico, veiculo);

            veiculo.OperacoesVinculadasVeiculo = ConsultarOperacoesVinculadas(codigoVeiculo);

            // The alarm summary is filtered to this vehicle before summing. A null total counts as
            // 0, and with no summary row the count is left as it was.
            var pendentes = SomarAlarmesPendentesPorVeiculo(_servicoBD.CarregarTodos<VeiculoAlarmeResumo>().AsQueryable().Where(x => x.CodigoVeiculo == codigoVeiculo)).FirstOrDefault();
            if (pendentes != null)
                veiculo.QuantidadeAlarmesPendentes = pendentes.TotalRastreamentoGeral ?? 0;

            return veiculo;
        }

        public IEnumerable<VeiculoOperacaoRealizada> CarregarOperacoesVeiculos()
        {
            return _servicoBD.CarregarTodos<VeiculoOperacaoRealizada>().ToList();
        }

        public IEnumerable<OperacaoVinculadaVeiculo> CarregarOperacoesVinculadasVeiculos()
        {
            return ConsultarOperacoesVinculadas(null);
        }

        public TipoVeiculo CarregarTipoVeiculosPorCodigoVeiculo(int codigoVeiculo)
        {
            // This is an inner join, so it returns null when the vehicle does not exist or its
            // type code matches no type.
            return (from v in _servicoBD.CarregarTodos<Veiculo>().AsQueryable()
                    join t in _servicoBD.CarregarTodos<TipoVeiculo>().AsQueryable() on v.CodigoTipo equals t.Codigo
                    where v.Codigo == codigoVeiculo
                    select t).FirstOrDefault();
        }

        #endregion

        #region Motoristas

        /// <summary>
        /// Motoristas da empresa do veículo, como o serviço comum os guarda em cache.
        /// </summary>
        public List<MotoristaCache> CarregarMotoristas(int codigoVeiculo)
        {
            // An unknown vehicle yields an empty list, never null.
            var veiculo = _servicoBD.CarregarPorCodigo<Veiculo>(codigoVeiculo);
            return veiculo != null ? _servicoComum.CarregarMotoristas(veiculo.CodigoEmpresa) : new List<MotoristaCache>();
        }

        /// <summary>
        /// Última sessão do dia com motorista de cada veículo pedido; NomeMotorista é "matrícula -
        /// nome" quando o crachá é achado na empresa do veículo.
        /// </summary>
        public IEnumerable<EstatisticosAvlsSessoes> CarregarMotoristasVeiculosTempoReal(IEnumerable<int> codigosVeiculos)
        {
            // A null argument is treated as empty and yields no sessions. Copying to a list
            // enumerates the input only once.
            var codigos = (codigosVeiculos ?? Enumerable.Empty<int>()).ToList();

            // Sessions without a driver are dropped before ordering, so a newer driverless session
            // cannot hide an older one. DistinctBy keeps the first session per vehicle, which
            // after the descending sort is the most recent.
            var sessoes = _servicoComum.CarregarMotoristasTempoReal()
                .Where(s => codigos.Contains(s.CodigoVeiculo) && !string.IsNullOrWhiteSpace(s.Motorista))
                .OrderByDescending(s => s.DataHoraInsercao)
                .DistinctBy(s => s.CodigoVeiculo)
                .ToList();

            // There is one badge lookup per session. When the badge is not found, NomeMotorista
            // keeps the value it came with.
            sessoes.ForEach(s =>
            {
                var motorista = _servicoComum.CarregarMotoristaPorCracha(s.CodigoEmpresa, s.Motorista);
                if (motorista != null)
                    s.NomeMotorista = motorista.Matricula + " - " + motorista.Nome;
            });

            return sessoes;
        }

        #endregion

        #region Histórico

        /// <summary>
        /// Pontos do veículo em torno de dataBusca: Anterior lê os anteriores, Posterior os
        /// posteriores e Completo os dois lados (o ponto em dataBusca fica no lado anterior), até
        /// quantidade de cada lado, em ordem de data.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade)
        {
            // This is still a deferred query; each branch below runs its own database read.
            var historico = _servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable().Where(rh => rh.CodigoVeiculo == codigoVeiculo);
            var retorno = new List<RastreamentoHistorico>();

            // Each side takes the quantidade points nearest dataBusca. Anterior uses "<" and
            // Completo uses "<=", while the later side uses ">". So a point exactly at dataBusca
            // is returned once with Completo and never with Anterior or Posterior. For example,
            // quantidade 3 with Completo returns up to 6 points.
            if (condicaoBuscaHistorico == CondicaoBuscaHistorico.Anterior)
                retorno.AddRange(historico.Where(rh => rh.DataHora < dataBusca).OrderByDescending(rh => rh.DataHora).Take(quantidade).ToList());
            else if (condicaoBuscaHistorico == CondicaoBuscaHistorico.Completo)
                retorno.AddRange(historico.Where(rh => rh.DataHora <= dataBusca).OrderByDescending(rh => rh.DataHora).Take(quantidade).ToList());

            // Every value other than Anterior reads the later side, including both Posterior and
            // Completo.
            if (condicaoBuscaHistorico != CondicaoBuscaHistorico.Anterior)
                retorno.AddRange(historico.Where(rh => rh.DataHora > dataBusca).OrderBy(rh => rh.DataHora).Take(quantidade).ToList());

            // The earlier side was taken in descending order, so this sort restores ascending date
            // order across both sides.
            return retorno.OrderBy(rh => rh.DataHora).ToList();
        }

        /// <summary>
        /// Data do último registro do veículo antes de dataMaxima; sem registro anterior, a própria
        /// dataMaxima.
        /// </summary>
        public DateTime BuscarDataRegistroInferior(int codigoVeiculo, DateTime dataMaxima)
        {
            var dataInferior = _servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable()
                .Where(rh => rh.CodigoVeiculo == codigoVeiculo && rh.DataHora < dataMaxima)
                .OrderByDescending(rh => rh.DataHora)
                .Select(rh => rh.DataHora)
                .FirstOrDefault();

            // When no record exists strictly before dataMaxima, the query gives null and
            // dataMaxima itself is returned.
            return dataInferior ?? dataMaxima;
        }

        /// <summary>
        /// Trena de cada ponto do histórico no período; o delta vem da informação '54' do ponto.
        /// </summary>
        public IEnumerable<HistoricoTrena> CarregarDadosTrena(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            // The LEFT JOIN keeps points without a '54' row, giving them a delta of 0 through
            // COALESCE. A point with several '54' rows comes back once per row. BETWEEN includes
            // both dataInicio and dataFim.
            const string consultaSql = @"
                SELECT RH.CODIGO, RH.TRENA, COALESCE(RHI.VALOR, 0) TRENADELTA, RH.DATAHORA
                FROM RASTREAMENTO_HISTORICO RH
                LEFT JOIN RASTREAMENTO_HISTORICO_INFO RHI ON RHI.CODIGOHISTORICO = RH.CODIGO AND RHI.IDENTIFICADOR = '54'
                WHERE RH.CODIGOVEICULO = @codigoVeiculo AND RH.DATAHORA BETWEEN @dataInicio AND @dataFim
                ORDER BY RH.DATAHORA";

            // The property names of the anonymous object must match the @ parameters in the SQL.
            return _repositoryDapper.GetList<HistoricoTrena>(consultaSql, new { codigoVeiculo, dataInicio, dataFim }).ToList();
        }

        #endregion

        #region OData

        public IEnumerable<Contexto.Comum.Entidades.FiltroUsuarioVeiculo> CarregarFiltrosUsuariosVeiculos(ODataQueryOptions queryOptions)
        {
            // Os filtros são do contexto comum: lidos pelo Dapper e filtrados pelas opções OData.
            const string consultaSql = @"
                SELECT CODIGO, CODIGO_USUARIO CODIGOUSUARIO, VEICULOS, OPERACOES, LINHAS, DISPOSITIVOS,
                    TIPOS_ALARMES_TELEMETRIA TIPOSALARMESTELEMETRIA, DATA_HORA DATAHORA, QUANTIDADE_DIAS_ANTERIORES QTDDIASANTERIORES,
                    STATUS_ALARME STATUSALARME, OPERACOES_CORES OPERACOESCORES, ZOOM_MARKERS ZOOMMARKERS, QTD_MARKERS QTDMARKERS,
                    ZOOM_CLICAR ZOOMCLICAR, QTD_DESLIZE QTDDESLIZE
                FROM FILTROS_USUARIOS_VEICULOS";

            // All filter rows are loaded first, and the OData options are then applied in memory
            // over that list.
            var filtros = _repositoryDapper.GetList<Contexto.Comum.Entidades.FiltroUsuarioVeiculo>(consultaSql).AsQueryable();
            // ApplyTo returns a non-generic IQueryable, hence the Cast. Null options return every
            // row.
            return queryOptions != null ? queryOptions.ApplyTo(filtros).Cast<Contexto.Comum.Entidades.FiltroUsuarioVeiculo>().ToList() : filtros.ToList();
        }

        public IEnumerable<Operacoes> CarregarOperacoes(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<Operacoes>(queryOptions);
        }

        public IEnumerable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<TipoVeiculo>(queryOptions);
        }

        public IEnumerable<Justificativas> CarregarJustificativasOData(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<Justificativas>(queryOptions);
        }

        public IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricos(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<RastreamentoHistorico>(queryOptions);
        }

        #endregion

        #region Métodos privados

        /// <summary>
        /// Veículos não apagados com o dispositivo ativo (o ativado por último, quando há mais de
        /// um), seus sensores e o estado de ignição e conexão.
        /// </summary>
        private List<VeiculoItemGrid> ConsultarVeiculosGrid(int? codigoVeiculo)
        {
            // "F" marks a vehicle as not deleted; links, devices, groups and operations below use
            // the same flag convention.
            var veiculos = _servicoBD.CarregarTodos<Veiculo>().AsQueryable().Where(v => v.Apagado == "F");
            if (codigoVeiculo.HasValue)
            {
                // Copying the value to a local makes the predicate capture a plain int instead of
                // the nullable.
                var codigo = codigoVeiculo.Value;
                veiculos = veiculos.Where(v => v.Codigo == codigo);
            }

            // The inner joins drop vehicles that have no non-removed link or whose device is
            // deleted. The left join keeps devices with no sensor row, leaving their sensors null.
            var consulta = (from v in veiculos
                            join vd in _servicoBD.CarregarTodos<VeiculoDispositivo>().AsQueryable() on v.Codigo equals vd.CodigoVeiculo
                            join d in _servicoBD.CarregarTodos<Dispositivos>().AsQueryable() on vd.CodigoDispositivo equals d.Codigo
                            join s in _servicoBD.CarregarTodos<DispositivoStatusSensores>().AsQueryable() on d.Codigo equals s.CodigoDispositivo into sensores
                            from s in sensores.DefaultIfEmpty()
                            where vd.Removido == "F" && d.Apagado == "F"
                            select new
                            {
                                CodigoVeiculoDispositivo = vd.Codigo,
                                vd.DataHoraAtivacao,
                                v.Codigo,
                                v.Identificador,
                                v.Placa,
                                v.CodigoTipo,
                                v.Descricao,
                                v.CodigoEmpresa,
                                v.Reserva,
                                v.Manutencao,
                                v.DVR,
                                CodigoDispositivo = d.Codigo,
                                d.NumeroSerie,
                                d.StatusIgnicao,
                                d.Conectado,
                                StatusSensor1 = s != null ? s.StatusSensor1 : null,
                                StatusSensor2 = s != null ? s.StatusSensor2 : null,
                                StatusSensor3 = s != null ? s.StatusSensor3 : null
                            }).ToList();

            // Grouping runs in memory after ToList and keeps one row per vehicle: the link with
            // the latest DataHoraAtivacao. For example, of links activated at 08:00 and 09:00, the
            // 09:00 link is kept. A null Manutencao becomes "F".
            return consulta
                .GroupBy(x => x.Codigo)
                .Select(g => g.OrderByDescending(x => x.DataHoraAtivacao).First())
                .Select(x => new VeiculoItemGrid
                {
                    Codigo = x.Codigo,
                    CodigoVeiculo = x.Codigo,
                    CodigoVeiculoDispositivo = x.CodigoVeiculoDispositivo,
                    CodigoDispositivo = x.CodigoDispositivo,
                    Identificador = x.Identificador,
                    Placa = x.Placa,
                    TipoVeiculo = x.CodigoTipo,
                    Descricao = x.Descricao,
                    CodigoEmpresa = x.CodigoEmpresa,
                    NumeroSerie = x.NumeroSerie,
                    Reserva = x.Reserva,
                    Manutencao = x.Manutencao ?? "F",
                    DVR = x.DVR,
                    Ignicao = x.StatusIgnicao,
                    Conectado = x.Conectado,
                    StatusSensor1 = x.StatusSensor1,
                    StatusSensor2 = x.StatusSensor2,
                    StatusSensor3 = x.StatusSensor3,
                    Motorista = string.Empty
                }).ToList();
        }

        /// <summary>
        /// Último periódico de cada vínculo veículo-dispositivo ativo. Codigo leva o código do
        /// veículo, como no grid, para que o periódico mapeado sobre a linha não o troque.
        /// </summary>
        private List<VeiculoPeriodico> ConsultarUltimosPeriodicos(int? codigoVeiculo)
        {
            // There is one row per non-removed link that has a last periodic. Unlike in the grid,
            // vehicles are not reduced to a single link here.
            var veiculosDispositivos = _servicoBD.CarregarTodos<VeiculoDispositivo>().AsQueryable().Where(vd => vd.Removido == "F");
            if (codigoVeiculo.HasValue)
            {
                var codigo = codigoVeiculo.Value;
                veiculosDispositivos = veiculosDispositivos.Where(vd => vd.CodigoVeiculo == codigo);
            }

            // The inner joins leave out links with no periodic entry, and links whose last
            // periodic code matches no RastreamentoPeriodico.
            var consulta = (from p in _servicoBD.CarregarTodos<VeiculoDispositivoPeriodico>().AsQueryable()
                            join vd in veiculosDispositivos on p.CodigoVeiculoDispositivo equals vd.Codigo
                            join r in _servicoBD.CarregarTodos<RastreamentoPeriodico>().AsQueryable() on p.CodigoUltimoPeriodico equals r.Codigo
                            join d in _servicoBD.CarregarTodos<Dispositivos>().AsQueryable() on vd.CodigoDispositivo equals d.Codigo
                            join s in _servicoBD.CarregarTodos<DispositivoStatusSensores>().AsQueryable() on d.Codigo equals s.CodigoDispositivo into sensores
                            from s in sensores.DefaultIfEmpty()
                            select new
                            {
                                CodigoVeiculoDispositivo = vd.Codigo,
                                vd.CodigoVeiculo,
                                vd.CodigoDispositivo,
                                r.DataHora,
                                r.Latitude,
                                r.Longitude,
                                r.Parado,
                                r.Velocidade,
                                r.Horimetro,
                                r.Hodometro1,
                                r.Hodometro2,
                                d.StatusIgnicao,
                                d.Conectado,
                                StatusSensor1 = s != null ? s.StatusSensor1 : null,
                                StatusSensor2 = s != null ? s.StatusSensor2 : null,
                                StatusSensor3 = s != null ? s.StatusSensor3 : null
                            }).ToList();

            return consulta.Select(x => new VeiculoPeriodico
            {
                Codigo = x.CodigoVeiculo,
                CodigoVeiculoDispositivo = x.CodigoVeiculoDispositivo,
                CodigoVeiculo = x.CodigoVeiculo,
                CodigoDispositivo = x.CodigoDispositivo,
                DataHora = x.DataHora,
                Latitude = x.Latitude,
                Longitude = x.Longitude,
                Parado = x.Parado,
                Velocidade = x.Velocidade,
                Horimetro = x.Horimetro,
                Hodometro1 = x.Hodometro1,
                Hodometro2 = x.Hodometro2,
                Ignicao = x.StatusIgnicao,
                Conectado = x.Conectado,
                StatusSensor1 = x.StatusSensor1,
                StatusSensor2 = x.StatusSensor2,
                StatusSensor3 = x.StatusSensor3
            }).ToList();
        }

        private List<GrupoControle> ConsultarGruposControle(int? codigoVeiculo)
        {
            var gruposVeiculos = _servicoBD.CarregarTodos<GruposControleVeiculos>().AsQueryable();
            if (codigoVeiculo.HasValue)
            {
                var codigo = codigoVeiculo.Value;
                gruposVeiculos = gruposVeiculos.Where(gv => gv.CodigoVeiculo == codigo);
            }

            // Distinct removes repeated vehicle-group pairs before the objects are built. Deleted
            // groups are excluded.
            return (from gv in gruposVeiculos
                    join g in _servicoBD.CarregarTodos<GruposControle>().AsQueryable() on gv.CodigoGrupoControle equals g.Codigo
                    where g.Apagado == "F"
                    select new { gv.CodigoVeiculo, g.Codigo, g.Descricao })
                    .Distinct()
                    .ToList()
                    .Select(x => new GrupoControle { CodigoVeiculo = x.CodigoVeiculo, CodigoGrupoControle = x.Codigo, DescricaoGrupoControle = x.Descricao })
                    .ToList();
        }

        private static void PreencherGruposControle(VeiculoItemGrid veiculo, List<GrupoControle> grupos)
        {
            // Only this vehicle's groups are kept, even when the list covers all vehicles.
            veiculo.GrupoControle = grupos.Where(g => g.CodigoVeiculo == veiculo.CodigoVeiculo).ToList();

            // The row's single group code and description come from the first group in query
            // order, and the query applies no ordering.
            var primeiro = veiculo.GrupoControle.FirstOrDefault();
            if (primeiro != null)
            {
                veiculo.CodigoGrupoControle = primeiro.CodigoGrupoControle;
                veiculo.DescricaoGrupoControle = primeiro.DescricaoGrupoControle;
            }
        }

        /// <summary>
        /// Operações a que os veículos estão vinculados pelos grupos de controle
        /// (GRUPOSCONTROLE_VEICULOS.CODIGOOPERACOES).
        /// </summary>
        private List<OperacaoVinculadaVeiculo> ConsultarOperacoesVinculadas(int? codigoVeiculo)
        {
            // Only rows with an operation take part. The cast to int? in the join makes both key
            // types match.
            var gruposVeiculos = _servicoBD.CarregarTodos<GruposControleVeiculos>().AsQueryable().Where(gv => gv.CodigoOperacoes.HasValue);
            if (codigoVeiculo.HasValue)
            {
                var codigo = codigoVeiculo.Value;
                gruposVeiculos = gruposVeiculos.Where(gv => gv.CodigoVeiculo == codigo);
            }

            // Distinct keeps one entry per vehicle and operation when several groups link the same
            // pair. Deleted operations are excluded.
            return (from gv in gruposVeiculos
                    join o in _servicoBD.CarregarTodos<Operacoes>().AsQueryable() on gv.CodigoOperacoes equals (int?)o.Codigo
                    where o.Apagado == "F"
                    select new { gv.CodigoVeiculo, o.Codigo, o.Descricao })
                    .Distinct()
                    .ToList()
                    .Select(x => new OperacaoVinculadaVeiculo { CodigoVeiculo = x.CodigoVeiculo, CodigoOperacao = x.Codigo, DescricaoOperacao = x.Descricao })
                    .ToList();
        }

        #endregion
    }
}
