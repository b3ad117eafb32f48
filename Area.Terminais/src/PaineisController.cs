/*
 * Serves the panel administration screens, returning JSON strings for each request. Each action
 * looks up the logged-in user through Membership as a UsuarioMembership. Its CodigoEmpresa limits
 * queries to the user's company, and its CodigoUsuario keys a cached grid filter. Reads go through
 * the query service and writes through the command service. CarregarPaineis builds the paged grid
 * from the cached filter, and AplicarFiltro and LimparFiltro update that cache and then rebuild
 * the grid through CarregarPaineis.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Area.Comum.Helpers;
using Area.Terminais.ViewModel;
using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Grid;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using System.Linq;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;
using Area.Terminais.Config;
using Dominio.Terminais.Contratos.Aplicacao;
using System.Web.Security;
using InfraEstrutura.Log;
using Dominio.Terminais.ObjetoValor;
using Dominio.Terminais.Eventos;
using Contexto.Terminais;
using Contexto.Terminais.Tipos;

namespace Area.Terminais.Controllers
{
    public class PaineisController : Controller
    {
        private readonly ITerminaisConsultaServico _servico;
        private readonly ITerminaisComandoServico _servicoComando;

        public PaineisController(ITerminaisConsultaServico servico, ITerminaisComandoServico servicoComando) {
            _servico        = servico;
            _servicoComando = servicoComando;
        }

        public ActionResult Index() {
            // Clears the user's cached filter before rendering, so each visit to the page starts
            // unfiltered; the JSON that LimparFiltro returns is discarded.
            LimparFiltro("DescricaoLocal", 10, true);
            return View();
        }

        public string ConsultaTemplates() {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            return _servico.CarregarTemplates(usuario.CodigoEmpresa).ToJson();
        }

        public string ConsultaDispositivo() {
            var usuario             = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            var dispositivoEdicaoVM = _servico.CarregarTodosDispositivos(usuario.CodigoEmpresa);

            // A null service result is turned into an empty JSON array so the client always
            // receives a list.
            if (dispositivoEdicaoVM == null)
                return new List<DispositivoEdicao>().ToJson();

            // Only devices not yet linked to a panel are returned, since these are the ones that
            // can be assigned.
            return dispositivoEdicaoVM.Where(d => d.VinculadoPainel == TiposLogicos.Nao).ToJson();
        }

        public string ConsultaTerminais() {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            return _servico.CarregarTerminais(usuario.CodigoEmpresa).ToJson();
        }

        [HttpGet]
        public string CarregarLinhasTerminais(string terminal) {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            return _servico.CarregarLinhasTerminais(usuario.CodigoEmpresa, terminal).ToJson();
        }

        [HttpGet]
        public string CarregarPaineis(int take = 10, int skip = 1, string typeOrder = "DescricaoLocal", bool asc = true) {
            var usuario            = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            var paineis            = _servico.CarregarPaineis(usuario.CodigoEmpresa);
            var filtro             = _servico.CarregarFiltroCache(usuario.CodigoUsuario);
            // Materialises the company's panels so the filter and the ordering run over an
            // in-memory copy.
            var paineisFiltrados    = paineis.ToList();

            // The filter is applied only when one is cached and passes IsValid; otherwise all
            // panels are paged.
            if (filtro != null && filtro.IsValid()) {
                Dictionary<string, List<object>> parameters = new Dictionary<string, List<object>>();
                // Select plus ToList is used only to run the Add for each filter item; two items
                // with the same Nome make Add throw, and each Pesquisa must be a List<object> or
                // the cast fails.
                filtro.ItensFiltro.Select(x => {
                    parameters.Add(x.Nome, (List<object>)x.Pesquisa);
                    return 0;
                }).ToList();

                var predicate       = ExpressionBuilder.GenerateFilterPredicate<PainelAdministrativo>(parameters);
                // The predicate built from the name-to-values map is applied through AsQueryable
                // over the in-memory list.
                paineisFiltrados    = paineisFiltrados.AsQueryable().Where(predicate).ToList();
            }

            // Orders by the property named in typeOrder, then pages; for example take 10 and skip
            // 0 give the first ten rows in that order.
            var result  = new GridDalnolia<PainelAdministrativo>(paineisFiltrados.OrderBy(typeOrder, asc).Skip(skip).Take(take)); 
            // Filter options are built from the unfiltered panel list, so each of the six columns
            // offers every value of the company, not only those left after filtering.
            var filter  = new FiltroDalnolia<PainelAdministrativo>(new GridDalnolia<PainelAdministrativo>(paineis), new string[] { "DescricaoDispositivo", "DescricaoEmpresa", "DescricaoLocal", "DescricaoTemplate",
                                                                                                                             "Identificador", "DescricaoStatus" });
            // Renames the columns to display labels; Identificador keeps its name.
            if (filter != null && filter.ItensFiltro != null && filter.ItensFiltro.Any()) {
                filter.RenomearItem("DescricaoDispositivo", "Dispositivo");
                filter.RenomearItem("DescricaoEmpresa", "Empresa");
                filter.RenomearItem("DescricaoLocal", "Local");
                filter.RenomearItem("DescricaoTemplate", "Template");
                filter.RenomearItem("DescricaoStatus", "Status");
            }

            return new PaineisViewModel {
                Grid              = result, 
                Filtro            = filter, 
                QuantidadeTotal   = paineisFiltrados.Count
            }.ToJson();
        }

        [HttpGet]
        public string ConsultaFiltroPaineis() {
            return string.Empty;
        }

        [HttpPost]
        public string SalvarPainel(PainelAdministrativo painel) {
            var usuario     = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            // The company code is always overwritten with the logged-in user's, so any value
            // posted by the client is ignored.
            painel.CodigoEmpresa = usuario.CodigoEmpresa;
            var resultado   = _servicoComando.SalvarPainel(painel);

            if (resultado != null) {
                
                if (resultado.Sucesso) {
                    // After a successful save, the singleton observer is told to reload this panel
                    // for its local.
                    TerminaisMQObserver.Instance().ReloadPanel(painel.Codigo, painel.CodigoLocal, true);
                }

                return resultado.ToJson();   
            }
            // A null result from the command service yields an empty string rather than JSON.
            return string.Empty;
        }

        [HttpPost]
        public string ExcluirPainel(int codigoPainel) {
            var resultado = _servicoComando.ExcluirPainel(codigoPainel);

            if (resultado != null) {
                return resultado.ToJson();   
            }
            return string.Empty;
        }

        [HttpPost]
        public string DesativarDispositivo(int CodigoDispositivo, int CodigoPainel = 0) {
            var resultado = _servicoComando.DesativarDispositivo(CodigoDispositivo, CodigoPainel);

            if (resultado != null) {
                return resultado.ToJson();   
            }
            return string.Empty;
        }

        [HttpGet]
        public string CarregarPainelPorCodigo(int codigoPainel) {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            var result  = _servico.CarregarPainelPorCodigo(codigoPainel, usuario.CodigoEmpresa);
            return result.ToJson();
        }

        [HttpGet]
        public string CarregarTotalPaineis() {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            var result  = _servico.CarregarTotalPaineis(usuario.CodigoEmpresa);
            return result.ToJson();
        }

        [HttpGet]
        public string ConsultaVersao() {
            return HelperAdmin.getVersaoAtual().ToJson();
        }

        [HttpPost]
        public string AplicarFiltro(ObjetoFiltro obj) {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            // When the service stores the filter for this user, returns the first rows, ascending
            // by obj.TypeOrder, with obj.Take rows; otherwise an empty string.
            if(_servico.AplicarFiltro(obj, usuario.CodigoUsuario))
                return this.CarregarPaineis(obj.Take, 0 ,obj.TypeOrder, true);

            return string.Empty;
        }

        [HttpGet]
        public string LimparFiltro(string typeOrder, int take=10, bool asc = true) {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            // Once the cached filter is removed, the grid is rebuilt from offset 0 with the given
            // order and direction.
            if (_servico.LimparFiltro(usuario.CodigoUsuario))
                return this.CarregarPaineis(take, 0, typeOrder, asc);

            return string.Empty;
        } 
    }
}
