using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.OData.Query;
using Contexto.Veiculos.Entidades;
using Dominio.Veiculos.Contratos.Dados;
using Dominio.Veiculos.Especificacao;
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using MotoristaTabVert = Dominio.Comum.ObjetoValor.MotoristaTabVert;

namespace Dominio.Veiculos.Servicos.Dados
{
    public partial class VeiculosConsultaServicoDadosBD : IVeiculosConsultaServicoDados, IDisposable
    {
        #region OData

        public IEnumerable<VinculoConvocacaoAlarme> CarregarVinculosConvocacoesAlarmes(ODataQueryOptions queryOptions)
        {
            // The filter, order and paging in queryOptions are applied by _servicoBD.
            return _servicoBD.CarregarPorODataQuery<VinculoConvocacaoAlarme>(queryOptions);
        }

        public IEnumerable<Justificativas> CarregarJustificativasOData(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<Justificativas>(queryOptions);
        }

        public IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmes(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<VeiculoAlarme>(queryOptions);
        }

        public IEnumerable<VeiculoRastreamentoGeral> CarregarVeiculoRastreamentoGeral(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<VeiculoRastreamentoGeral>(queryOptions);
        }

        public IEnumerable<FiltroUsuarioVeiculo> CarregarFiltrosUsuariosVeiculos(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<FiltroUsuarioVeiculo>(queryOptions);
        }

        public IEnumerable<Operacoes> CarregarOperacoes(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<Operacoes>(queryOptions);
        }

        public IEnumerable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<TipoVeiculo>(queryOptions);
        }

        public IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricosOData(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<RastreamentoHistorico>(queryOptions);
        }

        #endregion

        #region Alarmes

        public VeiculoAlarme CarregarAlarmePlotagem(int codigoAlarme)
        {
            // O alarme vem com o evento, as informações dinâmicas e os parâmetros, para plotar sem
            // outra consulta; nulo quando não há alarme com o código.
            return _servicoBD.CarregarPorEspecificacoes(VeiculosEspecificacao.CarregarAlarmePlotagem(codigoAlarme),
                                                        t => t.AlarmesEventos,
                                                        t => t.AlarmesEventos.DispositivosEventos,
                                                        t => t.VeiculosAlarmesInfDin,
                                                        t => t.Parametros).FirstOrDefault();
        }

        /// <summary>
        /// Uma página (first itens depois de skip) dos códigos de alarme do veículo na operação, do
        /// mais novo ao mais antigo; buscando acima da data (maiorQue) vai do mais antigo ao mais novo.
        /// </summary>
        public IEnumerable<int> CarregarVeiculosCodigosAlarmes(int codigoVeiculo, int codigoOperacao, List<int> alarmesSelecionados, List<string> status, DateTime? dataHora, bool? maiorQue, int first, int skip)
        {
            // A null status becomes an empty list before building the specification.
            var especificacao = VeiculosEspecificacao.CarregarVeiculosAlarmesTelemetriaPaginado(codigoVeiculo, codigoOperacao, alarmesSelecionados, status ?? new List<string>(), dataHora, maiorQue);
            var alarmes = _servicoBD.CarregarPorEspecificacoes(especificacao).AsQueryable();

            // CodigoAlarme breaks ties between alarms with the same DataHoraAlarme, so pages do
            // not overlap or skip items. A null maiorQue sorts the same way as false. Example:
            // skip 20, first 10 returns positions 21 to 30.
            alarmes = maiorQue.HasValue && maiorQue.Value
                ? alarmes.OrderBy(a => a.DataHoraAlarme).ThenBy(a => a.CodigoAlarme)
                : alarmes.OrderByDescending(a => a.DataHoraAlarme).ThenByDescending(a => a.CodigoAlarme);

            return alarmes.Skip(skip).Take(first).Select(a => a.CodigoAlarme).ToList();
        }

        /// <summary>
        /// Alarmes do veículo nos status pedidos, fora os estornados, do mais novo ao mais antigo,
        /// com a descrição do evento (a do usuário quando houver) e as informações dinâmicas.
        /// </summary>
        public IEnumerable<AlarmeTelemetria> CarregarAlarmesTelemetriaPorVeiculo(int codigoVeiculo, List<string> status)
        {
            // A null status becomes an empty list, which makes the filter return no alarms.
            var situacoes = status ?? new List<string>();
            var alarmes = _servicoBD.CarregarTodos<VeiculoAlarme>().AsQueryable()
                .Where(va => va.CodigoVeiculo == codigoVeiculo && situacoes.Contains(va.Status) && va.Estornado == "F");

            // These are inner joins, so an alarm whose vehicle, alarm event or device event is
            // missing is left out.
            var consulta = (from va in alarmes
                            join v in _servicoBD.CarregarTodos<Veiculo>().AsQueryable() on va.CodigoVeiculo equals v.Codigo
                            join ae in _servicoBD.CarregarTodos<AlarmeEvento>().AsQueryable() on va.CodigoAlarmeEvento equals ae.Codigo
                            join de in _servicoBD.CarregarTodos<DispositivosEventos>().AsQueryable() on ae.CodigoEvento equals de.Codigo
                            orderby va.DataHoraAlarme descending
                            select new
                            {
                                va.Codigo,
                                va.CodigoVeiculo,
                                v.Identificador,
                                v.Placa,
                                DescricaoEvento = de.Descricao,
                                ae.DescricaoUsuario,
                                va.Observacao,
                                va.DataHoraAlarme,
                                va.Latitude,
                                va.Longitude,
                                va.Velocidade,
                                va.Motorista,
                                va.Status,
                                va.CodigoAlarmeEvento
                            }).ToList();

            // The same filtered alarms query limits the information rows to the selected alarms.
            // The cast to int? matches the nullable key on VeiculoAlarmeInfDin.
            var informacoes = (from inf in _servicoBD.CarregarTodos<VeiculoAlarmeInfDin>().AsQueryable()
                               join va in alarmes on inf.CodigoVeiculosAlarmes equals (int?)va.Codigo
                               select new { inf.Codigo, CodigoAlarme = va.Codigo, inf.Informacao }).ToList();

            // A blank user description falls back to the device event description. A null driver
            // becomes an empty string. Information texts are joined with ", " in the order of
            // their Codigo, and an alarm with none gets an empty string.
            return consulta.Select(a => new AlarmeTelemetria
            {
                Codigo = a.Codigo,
                CodigoVeiculo = a.CodigoVeiculo,
                IdentificadorVeiculo = a.Identificador,
                Placa = a.Placa,
                Descricao = string.IsNullOrWhiteSpace(a.DescricaoUsuario) ? a.DescricaoEvento : a.DescricaoUsuario,
                DescricaoUsuario = a.DescricaoUsuario,
                Observacao = a.Observacao,
                DataHora = a.DataHoraAlarme,
                Latitude = a.Latitude,
                Longitude = a.Longitude,
                Velocidade = a.Velocidade,
                Motorista = a.Motorista ?? string.Empty,
                Status = a.Status,
                CodigoAlarmeEvento = a.CodigoAlarmeEvento,
                Informacoes = string.Join(", ", informacoes.Where(i => i.CodigoAlarme == a.Codigo).OrderBy(i => i.Codigo).Select(i => i.Informacao))
            }).ToList();
        }

        #endregion

        #region Motoristas

        public MotoristaTabVert CarregarMotoristaPorCracha(int codigoEmpresa, string cracha)
        {
            return _servicoComum.CarregarMotoristaPorCracha(codigoEmpresa, cracha);
        }

        /// <summary>
        /// Sessão atual de cada veículo: a estatística mais recente do dia. Um crachá vazio é um
        /// logout; um crachá sem motorista na tabela vertical da empresa vem sem nome.
        /// </summary>
        public IEnumerable<SessaoLogadaMotorista> CarregarTodasSessoesLogadasMotorista()
        {
            // DistinctBy keeps the first item for each vehicle, and after the descending sort that
            // is the one with the latest DataHoraInsercao.
            var sessoes = _servicoComum.CarregarMotoristasTempoReal()
                .OrderByDescending(s => s.DataHoraInsercao)
                .DistinctBy(s => s.CodigoVeiculo)
                .ToList();

            return sessoes.Select(s =>
            {
                // A blank badge skips the lookup and leaves Matricula and NomeMotorista null.
                // Otherwise there is one lookup per session.
                var motorista = string.IsNullOrWhiteSpace(s.Motorista) ? null : _servicoComum.CarregarMotoristaPorCracha(s.CodigoEmpresa, s.Motorista);
                return new SessaoLogadaMotorista
                {
                    CodigoVeiculo = s.CodigoVeiculo,
                    CodigoMotorista = s.Motorista,
                    Matricula = motorista != null ? motorista.Matricula : null,
                    NomeMotorista = motorista != null ? motorista.Nome : null
                };
            }).ToList();
        }

        /// <summary>
        /// Eventos de sessão de motorista ainda não tratados (ESTATISTICOS_AVLS_SESSOES_MOTOR), na
        /// ordem em que chegaram; quem os trata os apaga com ApagarSessoesMotoristasEventos.
        /// </summary>
        public IEnumerable<MotoristaEvento> CarregarEstatisticosSessoesMotoristasEventos()
        {
            const string consultaSql = @"
                SELECT S.CODIGO AS CODIGO, S.CODIGOVEICULO AS CODIGOVEICULO, S.MOTORISTA AS MOTORISTA, V.CODIGOEMPRESA AS CODIGOEMPRESA
                FROM ESTATISTICOS_AVLS_SESSOES_MOTOR S
                INNER JOIN VEICULOS V ON V.CODIGO = S.CODIGOVEICULO
                ORDER BY S.CODIGO";

            // The rows are materialised first, then each non-blank badge is looked up separately;
            // an unknown badge leaves Matricula and Nome null.
            var sessoes = _repositoryDapper.GetList<EstatisticosAvlsSessoes>(consultaSql).ToList();

            return sessoes.Select(s =>
            {
                var motorista = string.IsNullOrWhiteSpace(s.Motorista) ? null : _servicoComum.CarregarMotoristaPorCracha(s.CodigoEmpresa, s.Motorista);
                return new MotoristaEvento
                {
                    Codigo = s.Codigo,
                    CodigoVeiculo = s.CodigoVeiculo,
                    CodigoMotorista = s.Motorista,
                    Matricula = motorista != null ? motorista.Matricula : null,
                    Nome = motorista != null ? motorista.Nome : null
                };
            }).ToList();
        }

        #endregion
    }
}
