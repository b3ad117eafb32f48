/*
 * Serves the shape-registration screen as an MVC controller whose actions all return JSON strings
 * instead of views, except Index. Reads go through the query service and writes through the
 * command service. Most actions first fetch the logged-in user from Membership and scope the work
 * by that user's company or user code. BuscarHistorico turns a vehicle's position history into map
 * points with trip statistics through processaListaHistoricoModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.Util;
using Dominio.CadastroFormas.Contratos.Aplicacao;
using Dominio.CadastroFormas.ObjetoValor;
using Area.CadastroFormas.Models;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.Autenticador.Contratos.Aplicacao;
using Contexto.CadastroFormas.Entidades;
using Area.CadastroFormas.ViewModel;
using AutoMapper;
using Aplicacao.Geral;
using Contexto.Comum.Entidades;
using Veiculo = Contexto.CadastroFormas.Entidades.Veiculo;

namespace Area.CadastroFormas.Controllers
{
    public class CadastroFormasController : Controller
    {
        private readonly ICadastroFormasConsultaServico _servico;
        private readonly ICadastroFormasComandoServico _servicoComando;
        private readonly IComumConsultaServico _servicoComum;
        private readonly IAutenticadorConsultaServico _servicoAutenticador;

        public CadastroFormasController(ICadastroFormasConsultaServico servico, ICadastroFormasComandoServico servicoComando, IComumConsultaServico servicoComum, IAutenticadorConsultaServico servicoAutenticador)
        {
            _servico = servico;
            _servicoComando = servicoComando;
            _servicoComum = servicoComum;
            _servicoAutenticador = servicoAutenticador;
            // Registers the AutoMapper map from Veiculo to VeiculoOV each time a controller
            // instance is built.
            Mapper.CreateMap<Veiculo, VeiculoOV>();
        }

        public ActionResult Index()
        {
            return View();
        }
        
        [HttpGet]
        public string GridFormas(string codigo)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            IEnumerable<FormaOV> formas;

            if (!string.IsNullOrWhiteSpace(codigo))
            {
                // Convert.ToInt32 throws on non-numeric text such as "12a", so codigo must hold
                // digits only.
                var cod = Convert.ToInt32(codigo);
                var forma = _servico.CarregarFormasCodigo(usuario.CodigoEmpresa, cod);
                if (forma != null)
                    formas = new List<FormaOV> { forma };
                else
                    formas = new List<FormaOV>();
            }
            else
                formas = _servico.CarregarFormas(usuario.CodigoEmpresa);

            var gridFormas = new ModuloGridFormas();

            if (formas != null && formas.Any())
            {
                gridFormas.Data = formas.ToList();
                gridFormas.Titulo = string.Format("Formas({0})", formas.Count());
            }
            else
            {
                gridFormas.Data = new List<FormaOV>();
                gridFormas.Titulo = "Formas(0)";
            }

            return gridFormas.ToJson();
        }

        [HttpGet]
        public string FerramentaConfiguracoes()
        {
            var model = new FerramentaConfiguracoes();

            return model.ToJson();
        }

        [HttpGet]
        public string FerramentaImportacao()
        {
            var model = new FerramentaImportacao();

            return model.ToJson();
        }

        [HttpGet]
        public string FerramentaHistorico()
        {
            var model = new FerramentaHistorico();

            return model.ToJson();
        }

        [HttpGet]
        public string FerramentaAdicionarForma()
        {
            var model = new FerramentaAdicionar();

            return model.ToJson();
        }

        [HttpGet]
        public string FerramentaFiltro()
        {
            var model = new FerramentaFiltro();

            return model.ToJson();
        }

        [HttpGet]
        public string GetEntidades()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var entidades = _servico.CarregarTiposEntidades();
            var revisao = entidades.Where(e => e.CodigoEmpresa == usuario.CodigoEmpresa).ToList();
            return revisao.ToJson();
        }

        [HttpGet]
        public string GetVeiculos()
        {
            var veiculos = new List<VeiculoOV>();
            var usuario = Membership.GetUser() as UsuarioMembership;
            var retorno = _servico.CarregarVeiculosPorOperacao(usuario.CodigoUsuario);
            if (retorno != null)
            {
                // Looks up all operations for the returned keys in a single call, and then matches
                // each group to its operation in memory.
                var operacoes = _servico.CarregarOperacoes(retorno.Select(o => o.Key).ToList());

                // Each key is an operation code and its value holds that operation's vehicles.
                foreach (KeyValuePair<int, List<Veiculo>> veiculo in retorno)
                {
                    // Removes duplicate vehicles within one operation's group before mapping.
                    // Vehicles repeated across different operations are still listed once per
                    // operation.
                    var veiculoOV = veiculo.Value.Distinct().MapearListaPara<VeiculoOV>().ToList();
                    var op = operacoes.FirstOrDefault(x => x.Codigo == veiculo.Key);

                    // Vehicles whose operation code has no match get an empty description instead
                    // of null.
                    veiculoOV.ForEach(v => v.Operacao = op != null ? op.Descricao : string.Empty);

                    veiculos.AddRange(veiculoOV);
                }
            }
            return veiculos.ToJson();
        }

        [HttpGet]
        public string ConsultarFormas(string identificador, string descricao)
        {
            var formas = _servico.CarregarFormasPorIdentificadorEDescricao(identificador, descricao);

            return formas.ToJson();
        }

        [HttpGet]
        public string ConsultarEntidades(string descricao, int codigoTipoEntidade)
        {
            var entidades = _servico.CarregarEntidadesPorTipoEDescricao(descricao, codigoTipoEntidade);

            return entidades.ToJson();
        }

        [HttpGet]
        public string ConsultarFormasFiltro(string descricao, int entidade, bool referenciaDefinida, bool formaDefinida)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var formas = _servico.CarregarFormasFiltro(usuario.CodigoEmpresa, descricao, entidade, referenciaDefinida, formaDefinida);

            return formas.ToJson();
        }

        [HttpPost]
        public string CriarForma(FormaOV forma)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Overwrites any company code sent by the client with the logged-in user's company
            // before saving.
            forma.CodigoEmpresa = usuario.CodigoEmpresa;

            var retorno = _servicoComando.SalvarForma(forma);

            return retorno.ToJson();
        }

        [HttpPost]
        public string ImportarArquivo(int CodigoEntidade, string arquivo)
        {
            try
            {
                var usuario = Membership.GetUser() as UsuarioMembership;

                var arqByte = Convert.FromBase64String(arquivo);

                var retorno = _servicoComando.ImportarForma(CodigoEntidade, usuario.CodigoEmpresa, arqByte);

                return retorno.ToJson();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao converter arquivo" }.ToJson();
            }
        }

        [HttpGet]
        public string CarregarOpcoesAlvo()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            // Wraps the user's permission data in a PermissoesUsuario model for the client.
            return new PermissoesUsuario(usuario.PermissoesUsuario).ToJson();
        }

        [HttpPost]
        public string SalvarForma(FormaOV forma)
        {
            // Passes the shape on as received, without setting its company.
            var retorno = _servicoComando.AtualizarForma(forma);

            return retorno.ToJson();
        }

        [HttpPost]
        public string ExcluirForma(int codigoForma, int codigoGrupoEntidade)
        {
            var retorno = _servicoComando.ExcluirForma(codigoForma, codigoGrupoEntidade);

            return retorno.ToJson();
        }

        [HttpPost]
        public string AtivarForma(int codigoForma, int codigoGrupoEntidade)
        {
            var retorno = _servicoComando.AtivarForma(codigoForma, codigoGrupoEntidade);

            return retorno.ToJson();
        }

        [HttpGet]
        public string BuscarHistorico(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            var retorno = _servico.CarregarHistoricoPorData(codigoVeiculo, dataInicio, dataFim);

            var retornoProcessado = processaListaHistoricoModel(retorno.OrderBy(d => d.Codigo).ToList());
            return retornoProcessado.ToJson();
        }

        /// <summary>
        /// Builds one map point per history entry and accumulates statistics. Every entry needs a
        /// DataHora, because the casts and .Value throw on null. Example: entries at 10:00 stopped,
        /// 10:15 moving and 10:20 moving. Entry 0 gets a 15-minute stop ending 10:15 that counts as
        /// considered stop time (over 10 minutes), and NumeroParadas becomes 1. Entry 1 adds 5
        /// movement minutes, which are not considered, and entry 2 adds zero. TempoTotal ends at 20
        /// minutes.
        /// </summary>
        private static HistoricoViewModel processaListaHistoricoModel(List<HistoricoOV> retorno)
        {
            var listHistorico = new List<HistoricoModel>();
            HistoricoModel modelHistorico = null;
            var estatisticas = new EstatisticasViewModel();


            retorno = retorno.OrderBy(a => a.Codigo).ToList();
            if (retorno.Count > 0)
            {
                for (var i = 0; i < retorno.Count; i++)
                {
                    modelHistorico = new HistoricoModel();
                    // The first entry has no predecessor, so its distance and duration stay unset
                    // and add nothing to the totals.
                    if (i > 0)
                    {
                        var indexPontoAnt = i - 1;
                        if (!(indexPontoAnt < retorno.Count))
                            indexPontoAnt = i;

                        // The distance from the previous position is computed with the law of
                        // cosines and added to DistanciaTotal.
                        var distancia = DistanciaGPS.LeiCosenos(retorno[indexPontoAnt].Posicao, retorno[i].Posicao);
                        modelHistorico.Distancia = distancia;

                        var duracao = ((DateTime)retorno[i].DataHora) - ((DateTime)retorno[indexPontoAnt].DataHora);
                        modelHistorico.Duracao = duracao;

                        estatisticas.DistanciaTotal += distancia;
                        estatisticas.TempoTotal = estatisticas.TempoTotal.Add(duracao);
                    }

                    if (retorno[i].Posicao != null)
                    {
                        modelHistorico.Latitude = retorno[i].Posicao.Latitude;
                        modelHistorico.Longitude = retorno[i].Posicao.Longitude;
                    }
                    modelHistorico.DataHora = ((DateTime)retorno[i].DataHora);
                    modelHistorico.DataHoraCompleta = ((DateTime)retorno[i].DataHora);
                    modelHistorico.Velocidade = (int)retorno[i].Velocidade;
                    // Parado equal to "T" marks a stopped entry, and any other value is treated as
                    // moving.
                    modelHistorico.Parado = (retorno[i].Parado == "T");

                    if (retorno[i].Parado.Equals("T"))
                    {

                        var indexProximo = i + 1;


                        // For the last entry there is no next point, so the stop ends at the entry
                        // itself and lasts zero.
                        if (i + 1 < retorno.Count && indexProximo > -1)
                        {
                            modelHistorico.TempoParado = processaInfoPontoParado(retorno[i], retorno[indexProximo]);
                            modelHistorico.DataHoraFim = retorno[indexProximo].DataHora.Value;
                        }
                        else
                        {
                            modelHistorico.TempoParado = processaInfoPontoParado(retorno[i], retorno[i]);
                            modelHistorico.DataHoraFim = retorno[i].DataHora.Value;
                        }

                        // The stop runs from this entry's time to the next entry's time.
                        modelHistorico.DataHoraInicio = retorno[i].DataHora.Value;

                        if (indexProximo < retorno.Count)
                        {
                            var diaHoraProx = retorno[indexProximo].DataHora.Value;
                            var tempoParadoTotal = diaHoraProx.Subtract(retorno[i].DataHora.Value);
                            estatisticas.TempoParadoTotal = estatisticas.TempoParadoTotal.Add(tempoParadoTotal);

                            // Only stops longer than 10 minutes count toward the considered stop
                            // time, but every stop counts toward the total stop time.
                            if (tempoParadoTotal.TotalMinutes > 10)
                                estatisticas.TempoParadoConsiderado = estatisticas.TempoParadoConsiderado.Add(tempoParadoTotal);
                        }
                        // Every stopped entry counts as one stop, including the last one, whose
                        // duration is zero.
                        estatisticas.NumeroParadas++;
                        // The info window is built after the time fields are set, so it receives
                        // the completed point.
                        modelHistorico.InfoWindow = new PainelHistoricoViewModel(modelHistorico);
                    }
                    else
                    {
                        var indexProximo = i + 1;

                        var duracao = new TimeSpan();
                        // Movement time for an entry runs until the next entry, and the last entry
                        // adds zero.
                        if (i + 1 < retorno.Count && indexProximo > -1)
                        {
                            var diaHoraProx = retorno[indexProximo].DataHora.Value;
                            duracao = diaHoraProx.Subtract(retorno[i].DataHora.Value);
                        }
                        else
                        {
                            var diaHoraProx = retorno[i].DataHora.Value;
                            duracao = diaHoraProx.Subtract(retorno[i].DataHora.Value);
                        }
                            
                        estatisticas.TempoMovimentoTotal = estatisticas.TempoMovimentoTotal.Add(duracao);
                        // Like stops, movement stretches count as considered only when they exceed
                        // 10 minutes.
                        if (duracao.TotalMinutes > 10)
                            estatisticas.TempoMovimentoConsiderado = estatisticas.TempoMovimentoConsiderado.Add(duracao);

                        modelHistorico.InfoWindow = new PainelHistoricoViewModel(modelHistorico);
                    }

                    // Speeds are summed here and divided by the entry count after the loop. For
                    // example, 40, 60 and 0 give a sum of 100 divided by 3.
                    estatisticas.VelocidadeMedia += (int)retorno[i].Velocidade;
                    listHistorico.Add(modelHistorico);
                }

                // This division sits inside the Count > 0 check, so an empty history never divides
                // by zero.
                estatisticas.VelocidadeMedia = estatisticas.VelocidadeMedia / retorno.Count;
                // The distance sum is divided by 1000 and rounded to two decimals, so 12340
                // becomes 12.34.
                estatisticas.DistanciaTotal = System.Math.Round(estatisticas.DistanciaTotal / 1000.0, 2);
            }

            // VelocidadeMediaConsiderada copies the average, which stays at its default for an
            // empty history.
            estatisticas.VelocidadeMediaConsiderada = estatisticas.VelocidadeMedia;

            return new HistoricoViewModel(listHistorico, estatisticas);
        }

        /// <summary>
        /// Returns the time from ponto to proximoPonto. Passing the same entry twice yields zero,
        /// which is how a final stop is handled.
        /// </summary>
        public static TimeSpan processaInfoPontoParado(HistoricoOV ponto, HistoricoOV proximoPonto)
        {
            var inicioP = (DateTime)ponto.DataHora;
            var fimP = (DateTime)proximoPonto.DataHora;

            return fimP.Subtract(inicioP);
        }
    }
}
