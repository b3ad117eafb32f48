/*
 * Serves the vehicle detail page and the JSON it loads: the map script address, a one-row grid for
 * the vehicle, settings for each map tool and the vehicle's position history with trip statistics.
 * Reads go through the injected query service and the real-time toggle through the injected
 * command service. Several actions read the logged-in user from Membership and assume it is a
 * UsuarioMembership. History from either a date range or a distance query is turned into one list
 * of points plus totals by a shared routine that walks consecutive points.
 */
using Area.Comum.Util;
using Area.SetoresShape.Models;
using Area.SetoresShape.ViewModel;
using Aplicacao.Geral.Componente.Grid;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.Contratos.Aplicacao;
using Dominio.SetoresShape.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;

namespace Area.SetoresShape.Controllers
{
    public class SetoresShapeDetalhesController : Controller
    {
        private readonly ISetoresShapeComandoServico _servicoComando;
        private readonly ISetoresShapeConsultaServico _servicoConsulta;

        public SetoresShapeDetalhesController(ISetoresShapeConsultaServico servico,
            ISetoresShapeComandoServico servicoComando)
        {
            _servicoConsulta = servico;
            _servicoComando = servicoComando;
        }

        public ActionResult Detalhes(int codigoVeiculo)
        {

            UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
            // Requires an authenticated UsuarioMembership, since a null user would throw here. The
            // company's Google key is appended to the Maps script address the view loads.
            ViewBag.UrlMaps = @"https://maps.google.com/maps/api/js?key=" + usuario.Empresa.ChaveGoogle;
            ViewBag.CodigoVeiculo = codigoVeiculo;
            return View();
        }

        [HttpGet]
        public string CarregarGridDetalhes(int codigoVeiculo)
        {
            return CarregarGridDetalhesSetoresShape(codigoVeiculo).ToJson();
        }

        /// <summary>
        /// Wraps the single vehicle returned by the query service in a one-element list so it can
        /// be shown through the generic grid.
        /// </summary>
        private GridDetalhesViewModel CarregarGridDetalhesSetoresShape(int codigoVeiculo)
        {
            UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
            GridDetalhesViewModel retorno = new GridDetalhesViewModel();
            VeiculoItemGrid veiculo = _servicoConsulta.CarregarVeiculoPeriodicoGrid(codigoVeiculo);
            var gridVeiculo = new GridDalnolia<VeiculoItemGrid>(new List<VeiculoItemGrid>() { veiculo });
            retorno.Data = gridVeiculo;
            return retorno;
        }
        /// <summary>
        /// Each Ferramenta action serializes a tool view model; this one and the next few send a
        /// freshly constructed model with no user-specific values.
        /// </summary>
        [HttpGet]
        public string FerramentaConfiguracaoShape()
        {
            FerramentaConfiguracaoShapeViewModel msg = new FerramentaConfiguracaoShapeViewModel();
            return msg.ToJson();
        }

        [HttpGet]
        public string FerramentaTempoReal()
        {
            FerramentaTempoRealViewModel msg = new FerramentaTempoRealViewModel();
            return msg.ToJson();
        }

        [HttpGet]
        public string FerramentaHistoricoVeiculo()
        {
            FerramentaHistoricoVeiculoViewModel msg = new FerramentaHistoricoVeiculoViewModel();
            return msg.ToJson();
        }

        [HttpGet]
        public string FerramentaOpcoesVisualizacao()
        {
            FerramentaOpcoesVisualizacaoViewModel msg = new FerramentaOpcoesVisualizacaoViewModel();
            return msg.ToJson();
        }

        [HttpGet]
        public string FerramentaPosicionamento()
        {
            FerramentaPosicionamentoViewModel msg = new FerramentaPosicionamentoViewModel();
            return msg.ToJson();
        }

        [HttpGet]
        public string FerramentaUltimasPosicoes()
        {
            UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
            UsuarioConfiguracao config = _servicoConsulta.CarregarConfiguracaoUsuario(usuario.CodigoEmpresa);
            // Missing bounds fall back to 100 and 2000; for example De null and Ate 500 gives
            // arguments (100, 100, 500), the lower bound being passed twice.
            int de = config.UltimasPosicoesVisiveisDe.HasValue ? config.UltimasPosicoesVisiveisDe.Value : 100;
            int ate = config.UltimasPosicoesVisiveisAte.HasValue ? config.UltimasPosicoesVisiveisAte.Value : 2000;
            ValoresPesquisaPorMetros valoresPesquisa = new ValoresPesquisaPorMetros(de, de, ate);
            return new FerramentaUltimasPosicoesViewModel(valoresPesquisa).ToJson();
        }

        [HttpGet]
        public string FerramentaLocalizacao()
        {
            UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
            UsuarioConfiguracao config = _servicoConsulta.CarregarConfiguracaoUsuario(usuario.CodigoEmpresa);
            // The tool is visible only when the stored flag is exactly "T"; null or any other
            // value hides it.
            FerramentaLocalizacaoViewModel msg = new FerramentaLocalizacaoViewModel()
            {
                Visivel = config.FerramentaVisivelLocalizacao == "T"
            };
            return msg.ToJson();
        }

        [HttpPost]
        public string AtivarDesativarTempoReal(int codigoVeiculo, bool acao)
        {
            // Forwards the on or off flag for the vehicle to the command service and returns its
            // result as JSON.
            var retorno = _servicoComando.SetarComandoTempoReal(codigoVeiculo, acao);
            return retorno.ToJson();
        }

        public string BuscarHistoricoVeiculo(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            List<HistoricoVeiculo> retorno = _servicoConsulta.CarregarHistoricoVeiculoPorData(codigoVeiculo, dataInicio, dataFim);
            // Points are sorted by time before processing, since distances and durations are taken
            // between neighbours in list order.
            HistoricoViewModel data = processaListaHistoricoModel(retorno.OrderBy(d => d.DataHora).ToList(), codigoVeiculo);
            return data.ToJson();
        }

        /// <summary>
        /// Builds one HistoricoModel per point and accumulates statistics in a single pass; an
        /// empty list yields no items and default statistics. DataHora and Velocidade must have
        /// values on every point, as their Value is read unconditionally.
        /// </summary>
        private HistoricoViewModel processaListaHistoricoModel(List<HistoricoVeiculo> retorno, int codigoVeiculo)
        {
            List<HistoricoModel> listaHistoricoModel = new List<HistoricoModel>();
            HistoricoModel item = null;
            EstatisticasViewModel stats = new EstatisticasViewModel();
            // The vehicle is loaded once and shared by every info window built in the loop.
            VeiculoItemGrid veiculoVelocidade = _servicoConsulta.CarregarVeiculoPeriodicoGrid(codigoVeiculo);
            if (retorno.Count > 0)
            {
                for (int i = 0; i < retorno.Count; i++)
                {
                    item = new HistoricoModel();
                    // The first point has no predecessor, so it keeps zero distance and duration;
                    // later points measure from the previous one.
                    if (i > 0)
                    {
                        int indiceAnt = i - 1;
                        if (indiceAnt >= retorno.Count)
                            indiceAnt = i;
                        double distancia = DistanciaGPS.LeiCosenos(retorno[indiceAnt].Posicao,
                                                                            retorno[i].Posicao);
                        item.Distancia = distancia;
                        TimeSpan difData = retorno[i].DataHora.Value - retorno[indiceAnt].DataHora.Value;
                        item.Duracao = difData;
                        stats.DistanciaTotal += distancia;
                        stats.TempoTotal = stats.TempoTotal.Add(difData);
                    }

                    if (retorno[i].Posicao != null)
                    {
                        item.Latitude = retorno[i].Posicao.Latitude;
                        item.Longitude = retorno[i].Posicao.Longitude;
                    }
                    item.DataHora = retorno[i].DataHora.Value;
                    item.DataHoraCompleta = retorno[i].DataHora.Value;
                    item.Velocidade = retorno[i].Velocidade.Value;
                    item.Parado = (retorno[i].Parado == "T" ? true : false);
                    // A stopped point's stop time runs to the next point's time; the last point
                    // has no successor and gets a zero stop time ending at itself. Example:
                    // stopped at 10:05, next point 10:20, gives TempoParado 15 minutes and
                    // DataHoraFim 10:20.
                    if (retorno[i].Parado.Equals("T"))
                    {
                        int index = i + 1;
                        if (i + 1 < retorno.Count && index > -1)
                        {
                            item.TempoParado = processaInfoPontoParado(retorno[i], retorno[index]);
                            item.DataHoraFim = retorno[index].DataHora.Value;
                        }
                        else
                        {
                            item.TempoParado = processaInfoPontoParado(retorno[i], retorno[i]);
                            item.DataHoraFim = retorno[i].DataHora.Value;
                        }
                        item.DataHoraInicio = retorno[i].DataHora.Value;
                        // Only a stopped point with a successor adds its gap to the total stopped
                        // time; each stopped point counts as one stop either way.
                        if (index < retorno.Count)
                        {
                            DateTime proxHora = retorno[index].DataHora.Value;
                            TimeSpan dif = proxHora.Subtract(retorno[i].DataHora.Value);
                            stats.TempoParadoTotal = stats.TempoParadoTotal.Add(dif);
                            if (dif.Minutes > 10)
                                stats.TempoParadoConsiderado = stats.TempoParadoConsiderado.Add(dif);
                        }
                        stats.NumeroParadas++;
                        item.InfoWindow = new InfoWindowHistorico(item, veiculoVelocidade);
                    }
                    else
                    {
                        // For a moving point the gap to the next point counts as moving time; the
                        // last point contributes zero.
                        int index = i + 1;
                        TimeSpan dif = new TimeSpan();
                        if (i + 1 < retorno.Count && index > -1)
                        {
                            DateTime proxHora = retorno[index].DataHora.Value;
                            dif = proxHora.Subtract(retorno[i].DataHora.Value);

                        }
                        else
                        {
                            DateTime proxHora = retorno[i].DataHora.Value;
                            dif = proxHora.Subtract(retorno[i].DataHora.Value);
                        }
                        stats.TempoMovimentoTotal = stats.TempoMovimentoTotal.Add(dif);
                        if (dif.Minutes > 10)
                            stats.TempoMovimentoConsiderado = stats.TempoMovimentoConsiderado.Add(dif);
                        item.InfoWindow = new InfoWindowHistorico(item, veiculoVelocidade);
                    }
                    stats.VelocidadeMedia += retorno[i].Velocidade.Value;
                    listaHistoricoModel.Add(item);
                }
                // The speed sum becomes an average over all points, and the distance sum is
                // divided by 1000 and rounded to two places, so 12345.6 becomes 12.35.
                stats.VelocidadeMedia = stats.VelocidadeMedia / retorno.Count;
                stats.DistanciaTotal = Math.Round(stats.DistanciaTotal / 1000, 2);
            }
            // The considered figures are then set equal to the totals, replacing whatever the loop
            // added to them, and the considered average equals the plain average.
            stats.TempoParadoConsiderado = stats.TempoParadoTotal;
            stats.TempoMovimentoConsiderado = stats.TempoMovimentoTotal;
            stats.VelocidadeMediaConsiderada = stats.VelocidadeMedia;
            return new HistoricoViewModel(listaHistoricoModel, stats);
        }

        /// <summary>
        /// Returns the time from one point to the next; passing the same point twice gives zero.
        /// </summary>
        public static TimeSpan processaInfoPontoParado(HistoricoVeiculo ponto, HistoricoVeiculo proximoPonto)
        {
            DateTime proxHora = proximoPonto.DataHora.Value;
            return proxHora.Subtract(ponto.DataHora.Value);
        }

        [HttpGet]
        public string CarregarHistoricoPorMetros(int metros, int codigoVeiculo)
        {
            var retorno = _servicoConsulta.CarregarHistoricoPorMetros(metros, codigoVeiculo);
            // Unlike the date-range search, the points are processed in the order the service
            // returns them, without sorting.
            HistoricoViewModel data = processaListaHistoricoModel(retorno.ToList(), codigoVeiculo);
            return data.ToJson();
        }

    }
}
