/*
 * MVC page controller that the Authorize attribute restricts to authenticated users. Index renders
 * the default view and passes the map script address, built from the current user's company key,
 * through ViewBag.UrlMaps.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Dominio.ListaExclusao.Contratos.Aplicacao;
using Dominio.ListaExclusao.ObjetoValor;
using Dominio.ListaExclusao.Especificacao.Comparador;
using Area.Operacao.ViewModels.ListaExclusao;
using Contexto.Operacao.Comum;
using Aplicacao.Geral;
using InfraEstrutura.Acesso;

namespace Area.Operacao.Controllers.ListaExclusao
{
    [HandleError]
    [Authorize]
    public class ListaExclusaoController : Controller
    {
        private readonly IListaExclusaoConsultaServico _servico;

        public ListaExclusaoController(IListaExclusaoConsultaServico servico)
        {
            this._servico = servico;
        }

        // GET: /ListaExclusao/

        public ActionResult Index()
        {
            // The user is cast to UsuarioMembership to reach Empresa, whose ChaveGoogle is
            // appended as the key parameter.
            var usuario = Membership.GetUser() as UsuarioMembership;
            ViewBag.UrlMaps = "https://maps.google.com/maps/api/js?key=" + usuario.Empresa.ChaveGoogle;
            return View();
        }

    }
}
