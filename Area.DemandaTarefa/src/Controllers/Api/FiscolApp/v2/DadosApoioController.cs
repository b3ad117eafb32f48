/*
 * Serves the supporting data for an app user on HTTP GET, keyed by a session token header. The
 * injected service turns the token into a session, then supplies both the last modification time
 * and the data for that session's company and user. When the client also sends a last-sync time
 * that parses, data is sent only if it changed after that time; otherwise a not-modified reply is
 * sent. OK and not-modified replies carry a server timestamp header.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

using Aplicacao.Geral.Componente.Utils;

using Dominio.DemandaTarefa.Configuracao;
using Dominio.DemandaTarefa.Contratos.Rest;
using Dominio.DemandaTarefa.Enumeradores.Rest;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores;

using Area.DemandaTarefa.Util;
using Contexto.DemandaTarefa.Tipos;
using Dominio.DemandaTarefa.ObjetoValor.v2;
using Dominio.DemandaTarefa.ObjetoValor;
using Contexto.DemandaTarefa.Entidades.FiscolApp;

namespace Area.DemandaTarefa.Controllers.Api.FiscolApp.v2
{
    public class DadosApoioController : ApiController
    {
        private readonly IDemandaTarefaServicoRest _servico;

        public DadosApoioController(IDemandaTarefaServicoRest servico)
        {
            _servico = servico;
        }

        [HttpGet]
        public HttpResponseMessage Get()
        {
            if (Request.Headers.Contains(NomesHeadersRequest.Token.Descricao()))
            {
                // If the token header is repeated, only its first value is used.
                string token = Request.Headers.GetValues(NomesHeadersRequest.Token.Descricao()).First();
                DateTime ultimaSincronizacao = DateTime.MinValue;

                if (!String.IsNullOrWhiteSpace(token))
                {
                    FiscolAppSessao sessao = _servico.CarregarSessaoPorToken(token);

                    if (sessao != null)
                    {
                        // A missing or unparseable last-sync header skips this block and falls
                        // through to a full reply.
                        if (Request.Headers.Contains(NomesHeadersRequest.UltimaSincronizacao.Descricao()) && DateTime.TryParse(Request.Headers.GetValues(NomesHeadersRequest.UltimaSincronizacao.Descricao()).First(), out ultimaSincronizacao))
                        {
                            DateTime? dtVerificacaoDados = _servico.CarregarUltimaSincronizacao(sessao.CodigoUsuario, TiposInformacoesModificadas.DadosApoio, ultimaSincronizacao);

                            // Truncates the stored time to hundredths of a second, the precision
                            // of the "ff" format used in the timestamp header, before comparing.
                            // For example, 10:00:00.1234567 becomes 10:00:00.1200000. It then
                            // counts as a change only if it is strictly later than the client's
                            // time.
                            bool existeModificacao = dtVerificacaoDados.HasValue && new DateTime(dtVerificacaoDados.Value.Ticks - dtVerificacaoDados.Value.Ticks % (TimeSpan.TicksPerMillisecond * 10), dtVerificacaoDados.Value.Kind) > ultimaSincronizacao;

                            if (existeModificacao)
                            {
                                DadosApoioV2 resultado = _servico.CarregarDadosDeApoioV2(sessao.CodigoEmpresa, sessao.CodigoUsuario);

                                var respostaSucesso = Request.CreateResponse(HttpStatusCode.OK, resultado, Configuracao.GetConfiguracaoJsonFormatter());
                                // Sends the stored modification time, not the current time, so a
                                // client that sends this value back gets a not-modified reply
                                // until the data changes again.
                                respostaSucesso.Content.Headers.TryAddWithoutValidation(NomesHeadersRequest.DatetimeServer.Descricao(), (dtVerificacaoDados.HasValue ? dtVerificacaoDados.Value.ToString("yyyy-MM-ddTHH:mm:ss.ffzzz") : "0"));
                                return respostaSucesso;
                            }
                            else
                            {
                                // Not-modified reply, with an error body stating that there is no
                                // new information.
                                var respostaSucesso = Request.CreateResponse(HttpStatusCode.NotModified, new Erro(TiposErros.AusenciaNovasInformacoes), Configuracao.GetConfiguracaoJsonFormatter());
                                respostaSucesso.Content.Headers.TryAddWithoutValidation(NomesHeadersRequest.DatetimeServer.Descricao(), DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.ffzzz"));
                                return respostaSucesso;
                            }
                        }

                        // Reached only when no usable last-sync time was sent, so the full data is
                        // always returned.
                        DadosApoioV2 resultado2 = _servico.CarregarDadosDeApoioV2(sessao.CodigoEmpresa, sessao.CodigoUsuario);

                        var respostaSucesso2 = Request.CreateResponse(HttpStatusCode.OK, resultado2, Configuracao.GetConfiguracaoJsonFormatter());
                        respostaSucesso2.Content.Headers.TryAddWithoutValidation(NomesHeadersRequest.DatetimeServer.Descricao(), DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.ffzzz"));
                        return respostaSucesso2;
                    }
                }
            }

            // Reached when the token header is absent or blank, or when no session matches the
            // token.
            return Request.CreateResponse(HttpStatusCode.Forbidden, new Erro(TiposErros.UsuarioNaoAutenticado), Configuracao.GetConfiguracaoJsonFormatter());
        }
    }
}
