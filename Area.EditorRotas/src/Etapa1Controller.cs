/*
 * Serves the first stage of the route editor. Index renders the map view. The other actions pass
 * request values to an injected query service (vehicles, position history, completed sectors) or
 * command service (rename, duplicate, save stage points) and return the result as JSON text.
 * Command and single-vehicle results that come back null are returned as null. List queries are
 * serialized directly.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Dominio.EditorRotas.Contratos.Aplicacao;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using Dominio.EditorRotas.ObjetoValor;
using Dominio.EditorRotas.Enumeradores;
using Area.EditorRotas.Filters;
using System.Web.Script.Serialization;

namespace Area.EditorRotas.Controllers
{
    public class Etapa1Controller : Controller
    {
        private readonly IEditorRotasConsultaServico _servicoConsulta;
        private readonly IEditorRotasComandoServico _servicoComando;

        public Etapa1Controller(IEditorRotasConsultaServico servicoConsulta, IEditorRotasComandoServico servicoComando)
        {
            _servicoConsulta = servicoConsulta;
            _servicoComando = servicoComando;
        }

        [EtapaFilter]
        public ActionResult Index()
        {
            var usuarioAtual = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            // The Maps script URL is built from the key stored on the logged-in user's company, so
            // the view loads the drawing and geometry libraries with that company's key.
            ViewBag.UrlMaps = "https://maps.googleapis.com/maps/api/js?libraries=drawing,geometry&key=" + usuarioAtual.Empresa.ChaveGoogle;
            return View();
        }

        [HttpPost]
        public string RenomearRota(RotaSetor rota)
        {
            var retorno = _servicoComando.RenomearRota(rota);
            return retorno != null ? retorno.ToJson() : null;
        }

        [HttpGet]
        public string CarregarDadosVeiculo(int codigoVeiculo)
        {
            var veiculo = _servicoConsulta.CarregarDadosVeiculo(codigoVeiculo);
            return veiculo != null ? veiculo.ToJson() : null;
        }

        [HttpGet]
        public string CarregarVeiculosSetor(int codigoSetor, DateTime data)
        {
            var lista = _servicoConsulta.CarregarVeiculosSetor(codigoSetor, data);
            return lista.ToJson();
        }

        [HttpGet]
        public string CarregarTodosVeiculos()
        {
            var usuarioAtual = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            // The vehicle list is limited to the logged-in user's company, taken from the
            // membership record rather than from a request parameter.
            var lista = _servicoConsulta.CarregarTodosVeiculos(usuarioAtual.CodigoEmpresa);
            return lista.ToJson();
        }

        [HttpGet]
        public string CarregarHistorico(int codigoVeiculo, DateTime dtInicio, DateTime dtFim)
        {
            var lista = _servicoConsulta.CarregarHistorico(codigoVeiculo, dtInicio, dtFim);
            return lista.ToJson();
        }

        [HttpPost]
        public string DuplicarRota(RotaDuplicacao rota)
        {
            var retorno = _servicoComando.DuplicarRota(rota);

            if (retorno != null)
            {
                // Only a successful duplication also sets a cookie named mensagem_servidor,
                // holding a JSON object with type Sucesso and the success message. A failed
                // duplication returns just the JSON body.
                if (retorno.Sucesso)
                    Response.SetCookie(new HttpCookie("mensagem_servidor", new JavaScriptSerializer().Serialize(new { Tipo = ETipoMensagemServidor.Sucesso, Mensagem = retorno.MensagemSucesso })));

                return retorno.ToJson();
            }

            return null;
        }

        [HttpPost]
        public string SalvarEtapa1(IEnumerable<PontosTrecho> pontos, int codigoRota, string estado)
        {
            // The points, route code and estado are passed through unchanged, and the command
            // service decides how they are stored.
            var retorno = _servicoComando.SalvarEtapa1(pontos, codigoRota, estado);
            return retorno != null ? retorno.ToJson() : null;
        }

        [HttpGet]
        public string CarregarSetoresRealizados(int codigoSetor)
        {
            var lista = _servicoConsulta.CarregarSetoresRealizados(codigoSetor);
            return lista.ToJson();
        }
    }
}
