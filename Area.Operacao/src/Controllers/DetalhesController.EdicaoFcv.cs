/*
 * Serves the FCV screens of the details controller. Reads go through _servicoConsulta and writes
 * through _servicoComando, and most actions return the service result as a JSON string. The print
 * action needs a membership user of type UsuarioMembership. It hands the report data to the view
 * as serialized JSON in ViewBag. The terminal loader fills in missing actual times and hides
 * operations the user is not linked to.
 */
#region Includes
using System;
using System.Data;
using System.Web.Mvc;
using System.Web.Security;
using Area.Comum.Controllers;
using AutoMapper;
using Dominio.ListaExclusao.Contrato.Servicos;
using Dominio.Operacao;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.Contratos.Integracao;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using Newtonsoft.Json;
using Area.Operacao.ViewModels.Detalhes;
using Area.Operacao.Mapper;
using System.Linq;
using System.Linq.Expressions;
using Dominio.Comum.ObjetosValor;
using AppFuncoes;
using Area.Operacao.Mapper.Extensions;
using Area.Operacao.ViewModels.Detalhes.Filtros;
using Dominio.GestaoFrota.ObjetosValor;
using Contexto.Operacao.Entidades;
using System.Runtime.Caching;
using InfraEstrutura.Ef;
using System.Net.Http;
using Area.Comum.Models;

#endregion

namespace Area.Operacao.Controllers
{
    public partial class DetalhesController : Controller
    {
        private static readonly ObjectCache cacheTerminais = new MemoryCache("VeiculosAlarmes.Terminais");

        [HttpGet]
        public ActionResult ImprimirRelatorioFCV(int fcv)
        {
            UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
            // When the current user is absent or is not a UsuarioMembership, the action redirects
            // to Home instead of rendering.
            if (usuario != null)
            {
                HistoricoExecucaoFCVQuery dados = _servicoConsulta.CarregarHistoricoExecucaoFCV(fcv);

                // When no history is found, the same view still renders, but without the map key
                // or the report data.
                if (dados != null)
                {
                    ViewBag.KeyMap = usuario.Empresa.ChaveGoogle;
                    var oHistoricoExecucaoFCV = new HistoricoExecucaoFCVViewModel(dados);
                    // The view model goes to the page as a JSON string, not as a model object.
                    ViewBag.DadosRelatorioFCV = JsonConvert.SerializeObject(oHistoricoExecucaoFCV);
                }
            }
            else
            {
                return RedirectToAction("Index", "Home");
            }
            return View("~/Areas/Operacao/Views/Detalhes/ImprimirRelatorioFCV.cshtml");
        }

        [HttpPost]
        public string SalvarFormaReferencia(FormasAlteradas formas)
        {
            return _servicoComando.SalvarFormaReferencia(formas);
        }

        public string AprovarFCV(int codigo)
        {
            // Approval and rejection share one service call and differ only in the "T" or "F"
            // flag.
            return _servicoComando.AprovarFCV(codigo, "T").ToJson();
        }


        public string ReprovarFCV(int codigo)
        {
            return _servicoComando.AprovarFCV(codigo, "F").ToJson();
        }


        [HttpPost]
        public string SalvarEdicaoFCV(LinhaTabela fcv)
        {
            return _servicoComando.SalvarEdicaoFCV(fcv);
        }

        [HttpGet]
        public string CarregarTerminaisFCV(int codigoFCV)
        {
            var fcv = _servicoConsulta.CarregarFcv(codigoFCV, true);
            UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
            if (fcv.Terminais != null)
            {
                fcv.Terminais.ToList().ForEach(terminal =>
                {
                    // A terminal with no recorded arrival or departure takes its planned value, so
                    // every terminal has a time to show.
                    terminal.ChegadaRealizada = terminal.ChegadaRealizada ?? terminal.ChegadaPrevista;
                    terminal.SaidaRealizada = terminal.SaidaRealizada ?? terminal.SaidaPrevista;
                });
            }
            if (fcv.Operacoes != null)
            {
                // Keeps only operations whose Codigo is in the user's ListaOperacoes; the filter
                // is deferred and runs when ToJson enumerates it.
                fcv.Operacoes = fcv.Operacoes.Where(x => usuario.ListaOperacoes.Contains(x.Codigo));
            }
            return fcv.ToJson();
        }
    }
}
