using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.OData.Query;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.Contratos.Dados;
using Dominio.VeiculosGenerico.Especificacao;
using Dominio.VeiculosGenerico.ObjetoValor;
using FiltroUsuarioVeiculo = Contexto.Comum.Entidades.FiltroUsuarioVeiculo;

namespace Dominio.VeiculosGenerico.Servicos.Dados
{
    public partial class VeiculosGenericoConsultaServicoDadosBD : IVeiculosGenericoConsultaServicoDados, IDisposable
    {
        #region Alarmes telemetria

        public IEnumerable<AlarmeEvento> CarregarAlarmesTelemetria()
        {
            // Só eventos com alarme configurado, de evento de dispositivo e alarme não apagados; a
            // operação do alarme vem junto para o filtro por operação.
            return _servicoBD.CarregarTodos<AlarmeEvento>(ae => ae.DispositivosEventos, ae => ae.ObjetoAlarme.OperacaoTecnologia.Operacao)
                .AsQueryable()
                .Where(ae => ae.DispositivosEventos.Apagado == "F" && ae.ObjetoAlarme.Apagado == "F" && ae.Alarme != null && ae.Alarme > 0)
                .ToList();
        }

        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetria(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<VeiculoATelemetriaMotorista>(queryOptions, v => v.Parametros, v => v.InformacoesDinamicas);
        }

        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorParametro(int codigoVeiculo, DateTime dtAte, int diasAnteriores, List<string> list)
        {
            var especificacao = VeiculosGenericoEspecificacao.CarregarVeiculosAlarmesTelemetriaPorVeiculoEData(codigoVeiculo, dtAte, diasAnteriores, list);
            return _servicoBD.CarregarPorEspecificacoes(especificacao, v => v.InformacoesDinamicas, v => v.Parametros).ToList();
        }

        /// <summary>
        /// Alarmes dos veículos do filtro do usuário (códigos separados por vírgula em Veiculos); sem
        /// veículos no filtro, nada é consultado.
        /// </summary>
        public IEnumerable<VeiculoAlarmeRastreamentoGeral> CarregarAlarmesVeiculosRastreamentoGeral(FiltroUsuarioVeiculo filtro)
        {
            // Null Veiculos counts as empty. Blank pieces are skipped, so "12, 7,,3" gives [12, 7,
            // 3]. A piece that is not a number makes int.Parse throw.
            var codigosVeiculos = (filtro.Veiculos ?? string.Empty).Split(',')
                .Where(v => !string.IsNullOrWhiteSpace(v))
                .Select(v => int.Parse(v.Trim()))
                .ToList();

            // With no vehicle codes the method returns an empty list without querying.
            if (!codigosVeiculos.Any())
                return new List<VeiculoAlarmeRastreamentoGeral>();

            // With no DataHora in the filter, the current local time is the reference date.
            var especificacao = VeiculosGenericoEspecificacao.CarregarAlarmesVeiculosRastreamentoGeral(codigosVeiculos, filtro.DataHora ?? DateTime.Now, filtro.QtdDiasAnteriores, filtro.StatusAlarme, filtro.TiposAlarmesTelemetria);
            return _servicoBD.CarregarPorEspecificacoes(especificacao).ToList();
        }

        /// <summary>
        /// Página de alarmes do veículo na ordem em que CarregarCodigosAlarmes* os pagina; Alertar vem
        /// do evento do alarme quando o status pedido inclui "P".
        /// </summary>
        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPaginado(int codigoVeiculo, List<int> codigosOperacoes, List<string> alarmesSelecionados, List<string> status, DateTime? dataHora, bool? maiorQue, int first, int skip)
        {
            var codigosAlarmes = CarregarCodigosAlarmesPagina(codigoVeiculo, codigosOperacoes, alarmesSelecionados, status, dataHora, maiorQue, first, skip);
            if (codigosAlarmes.Count == 0)
                return new List<VeiculoATelemetriaMotorista>();

            // The key list fixes the page order. The load by codes does not keep that order, so
            // the result is sorted back by position in this list.
            var ordem = codigosAlarmes.Keys.ToList();
            var alarmes = _servicoBD.CarregarPorEspecificacoes(VeiculosGenericoEspecificacao.CarregarVeiculosAlarmesPorCodigos(ordem), v => v.Parametros, v => v.InformacoesDinamicas).ToList();
            // Each alarm takes the alert flag of its own code. The indexer throws if an alarm
            // whose code is outside the page comes back.
            alarmes.ForEach(a => a.Alertar = codigosAlarmes[a.CodigoAlarme]);

            // IndexOf is linear, so this sort grows with the square of the page size. That is
            // acceptable only because it runs on a single page.
            return alarmes.OrderBy(a => ordem.IndexOf(a.CodigoAlarme)).ToList();
        }

        public IEnumerable<int> CarregarVeiculosCodigosAlarmes(int codigoVeiculo, int codigoOperacao, List<int> alarmesSelecionados, List<string> status, DateTime? dataHora, bool? maiorQue, int first, int skip)
        {
            // Only positive event codes are kept, as strings for the shared paging. A null or
            // all-zero selection means no event filter.
            var eventos = alarmesSelecionados != null ? alarmesSelecionados.Where(a => a > 0).Select(a => a.ToString()).ToList() : new List<string>();
            return CarregarCodigosAlarmesPagina(codigoVeiculo, new List<int> { codigoOperacao }, eventos, status, dataHora, maiorQue, first, skip).Keys.ToList();
        }

        /// <summary>
        /// Alarmes do veículo nos status pedidos, fora os estornados, do mais novo ao mais antigo,
        /// com a descrição do evento (a do usuário quando houver) e as informações dinâmicas.
        /// </summary>
        public IEnumerable<AlarmeTelemetria> CarregarAlarmesTelemetriaPorVeiculo(int codigoVeiculo, List<string> status)
        {
            // A null status gives an empty list, so Contains matches nothing and no alarm is
            // returned.
            var situacoes = status ?? new List<string>();
            // The same filtered alarm set feeds both the main query and the dynamic information
            // query, so both cover exactly the same alarms.
            var alarmes = _servicoBD.CarregarTodos<VeiculoAlarme>().AsQueryable()
                .Where(va => va.CodigoVeiculo == codigoVeiculo && situacoes.Contains(va.Status) && va.Estornado == "F");
            var veiculos = _servicoBD.CarregarTodos<Veiculo>().AsQueryable();
            var eventos = _servicoBD.CarregarTodos<AlarmeEvento>().AsQueryable();
            var dispositivosEventos = _servicoBD.CarregarTodos<DispositivosEventos>().AsQueryable();
            var informacoesDinamicas = _servicoBD.CarregarTodos<VeiculoAlarmeInfDin>().AsQueryable();

            // These are inner joins. An alarm with no matching vehicle, alarm event or device
            // event is left out.
            var consulta = (from va in alarmes
                            join v in veiculos on va.CodigoVeiculo equals v.Codigo
                            join ae in eventos on va.CodigoAlarmeEvento equals ae.Codigo
                            join de in dispositivosEventos on ae.CodigoEvento equals de.Codigo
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

            // The cast to int? lets the nullable link be compared. Information rows with a null
            // link never match.
            var informacoes = (from inf in informacoesDinamicas
                               join va in alarmes on inf.CodigoVeiculosAlarmes equals (int?)va.Codigo
                               select new { inf.Codigo, CodigoAlarme = va.Codigo, inf.Informacao }).ToList();

            // The user description wins when it is not blank. Informacoes lists the texts in
            // information code order, separated by ", ", and is empty when there are none.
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

        public IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmes(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<VeiculoAlarme>(queryOptions);
        }

        /// <summary>
        /// Returns null when no alarm has this code.
        /// </summary>
        public VeiculoAlarme CarregarAlarmePlotagem(int codigoAlarme)
        {
            // O alarme vem com as informações dinâmicas, os parâmetros e o evento, para plotar sem
            // outra consulta.
            return _servicoBD.CarregarPorEspecificacoes(VeiculosGenericoEspecificacao.CarregarAlarmePorCodigo(codigoAlarme),
                                                        t => t.VeiculosAlarmesInfDin,
                                                        t => t.Parametros,
                                                        t => t.AlarmesEventos,
                                                        t => t.AlarmesEventos.DispositivosEventos).FirstOrDefault();
        }

        #endregion

        #region Alarmes pendentes

        public IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesPendentesVeiculos()
        {
            return SomarAlarmesPendentesPorVeiculo(_servicoBD.CarregarTodos<VeiculoAlarmeResumo>().AsQueryable());
        }

        public IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesPendentesVeiculos(List<int> codigosOperacoes)
        {
            // A null operation list matches no operation and returns an empty result.
            var operacoes = codigosOperacoes ?? new List<int>();
            return SomarAlarmesPendentesPorVeiculo(_servicoBD.CarregarTodos<VeiculoAlarmeResumo>().AsQueryable().Where(x => operacoes.Contains(x.CodigoOperacao)));
        }

        public IEnumerable<OperacaoVeiculoAlarmePendentes> CarregarVeiculosOperacoesAlarmesPendentes()
        {
            // Only pending rows ("P") with a total count. Rows with a null total are skipped, not
            // added as zero. The result objects are built in memory, after ToList.
            return _servicoBD.CarregarTodos<VeiculoAlarmeResumo>().AsQueryable()
                .Where(x => x.Status == "P" && x.TotalRastreamentoGeral.HasValue)
                .GroupBy(x => new { x.CodigoVeiculo, x.CodigoOperacao })
                .Select(g => new { g.Key.CodigoVeiculo, g.Key.CodigoOperacao, Total = g.Sum(x => x.TotalRastreamentoGeral.Value) })
                .ToList()
                .Select(r => new OperacaoVeiculoAlarmePendentes { CodigoVeiculo = r.CodigoVeiculo, CodigoOperacao = r.CodigoOperacao, TotalAlarmesPendentes = r.Total })
                .ToList();
        }

        #endregion

        #region Métodos privados

        /// <summary>
        /// Códigos da página com o sinal de alerta. Buscando acima da data (maiorQue) a página vai do
        /// mais antigo ao mais novo; nos demais casos, do mais novo ao mais antigo.
        /// </summary>
        private Dictionary<int, string> CarregarCodigosAlarmesPagina(int codigoVeiculo, List<int> codigosOperacoes, List<string> codigosAlarmesEventos, List<string> status, DateTime? dataHora, bool? maiorQue, int first, int skip)
        {
            var operacoes = codigosOperacoes ?? new List<int>();
            var situacoes = status ?? new List<string>();
            var eventos = codigosAlarmesEventos != null ? codigosAlarmesEventos.Where(e => !string.IsNullOrWhiteSpace(e)).ToList() : new List<string>();
            // A null or false maiorQue means descending order.
            var ordemAscendente = maiorQue.HasValue && maiorQue.Value;

            // An empty event list means no event filter, not "match no event".
            if (eventos.Count > 0)
                return ordemAscendente
                    ? CarregarCodigosAlarmesOrdenacaoAscendente(codigoVeiculo, operacoes, eventos, situacoes, dataHora, maiorQue, first, skip)
                    : CarregarCodigosAlarmesOrdenacaoDecrescente(codigoVeiculo, operacoes, eventos, situacoes, dataHora, maiorQue, first, skip);

            return ordemAscendente
                ? CarregarCodigosAlarmesOrdenacaoAscendente(codigoVeiculo, operacoes, situacoes, dataHora, maiorQue, first, skip)
                : CarregarCodigosAlarmesOrdenacaoDecrescente(codigoVeiculo, operacoes, situacoes, dataHora, maiorQue, first, skip);
        }

        private static List<VeiculoAlarmeResumo> SomarAlarmesPendentesPorVeiculo(IQueryable<VeiculoAlarmeResumo> resumos)
        {
            // The result carries only CodigoVeiculo and the summed TotalRastreamentoGeral; other
            // fields keep their defaults. Rows of one vehicle with totals 2 and 3 give 5.
            return resumos
                .Where(x => x.Status == "P" && x.TotalRastreamentoGeral.HasValue)
                .GroupBy(x => x.CodigoVeiculo)
                .Select(g => new { CodigoVeiculo = g.Key, Total = g.Sum(x => x.TotalRastreamentoGeral.Value) })
                .ToList()
                .Select(r => new VeiculoAlarmeResumo { CodigoVeiculo = r.CodigoVeiculo, TotalRastreamentoGeral = r.Total })
                .ToList();
        }

        #endregion
    }
}
