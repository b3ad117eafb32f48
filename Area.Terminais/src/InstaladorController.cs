/*
 * Serves the installer screen as JSON: it lists the devices of the signed-in user's company at a
 * chosen location and activates a device on a panel. CarregarDispositivosInstalador applies the
 * per-user filter that AplicarFiltro stores and LimparFiltro clears. CarregarDispositivosOrdenados
 * and CarregarTotalDispositivosInstalador leave paging, ordering and counting to the query service
 * and do not use that filter. Activation goes through the command service, and on success the
 * response gains a Base64 code built from the panel and device numbers.
 */
using Area.Terminais.ViewModel;
using InfraEstrutura;
using System;
using System.Linq;
using InfraEstrutura.Acesso;
using System.Web.Mvc;
using System.Web.Security;
using Dominio.Terminais.Contratos.Aplicacao;
using Dominio.Terminais.ObjetoValor;
using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Grid;
using System.Collections.Generic;
using Contexto.Terminais.Entidades;
using System.Text;

namespace Area.Terminais.Controllers
{
    public class InstaladorController : Controller
    {
        #region Dependencias

        private readonly ITerminaisConsultaServico _servico;
        private readonly ITerminaisComandoServico _servicoComando;

        #endregion Dependencias

        #region Construtor

        public InstaladorController(ITerminaisConsultaServico servico, ITerminaisComandoServico servicoComando)
        {
            _servico = servico;
            _servicoComando = servicoComando;
        }

        #endregion Construtor

        public ActionResult Index()
        {
            return View();
        }

        [HttpGet]
        [ActionName("CarregarDispositivosInstalador")]
        public string CarregarDispositivosInstalador(string codigoLocal,int take, int skip, string typeOrder = "Descricao", bool asc = true)
        {
            var user = Membership.GetUser() as UsuarioMembership;

            // Loads every device of the company at this location; the filtering and ordering below
            // happen in memory.
            var data = _servico.CarregarDispositivosInstalador(user.CodigoEmpresa, codigoLocal);

            // Reads the same per-user filter store that the filter actions write to; null means no
            // filter.
            var filtro = _servico.CarregarFiltroCache(user.CodigoUsuario);

            var lista = data.ToList();

            GridDalnolia<DispositivoEdicao> gridDalnolia;
            FiltroDalnolia<DispositivoEdicao> filterDalnolia;

            //se for válido, recupera os itens do filtro no cache 
            if (filtro!=null && filtro.IsValid())
            {
                var parameters = new Dictionary<string, List<Object>>();

                // The lambda returns 0 only because Select needs a value. ToList forces it to run,
                // and a repeated filter name makes Dictionary.Add throw.
                filtro.ItensFiltro.Select(x => { parameters.Add(x.Nome, x.Pesquisa); return 0; }).ToList();//Adiciona os paramentros a lista

                var predicate = ExpressionBuilder.GenerateFilterPredicate<DispositivoEdicao>(parameters);//monta o filtro

                lista = data.AsQueryable().Where(predicate).ToList(); //aplica o filtro
            }

            // The grid receives the whole filtered list ordered by the named column, with no
            // paging applied in this method.
            gridDalnolia = new GridDalnolia<DispositivoEdicao>(lista.OrderBy(typeOrder, asc));

            // Filter choices come from the unfiltered data so every value stays selectable;
            // identifier, flag, company, location and update-date columns are kept out of the
            // choices.
            filterDalnolia = new FiltroDalnolia<DispositivoEdicao>(new GridDalnolia<DispositivoEdicao>(data), 
                 excludeColumns: new[] { "Codigo", "CodigoPainel", "DataAtualizacaoStatus","VinculadoPainel","CodigoEmpresa","Local", "Ativo" });

            // Sets the labels shown in the filter: Descricao appears as Dispositivo and
            // DescricaoStatus as Status.
            filterDalnolia.RenomearItem("Descricao", "Dispositivo");
            filterDalnolia.RenomearItem("DescricaoStatus", "Status");

            // QuantidadeTotal counts all filtered devices.
            var model = new InstaladoresViewModel() { Grid = gridDalnolia, Filtro = filterDalnolia, QuantidadeTotal = lista.Count };

            return model.ToJson();
        }

        [HttpGet]
        [ActionName("CarregarDispositivosOrdenados")]
        public string CarregarDispositivosOrdenados(string codigoLocal,int take, int skip, string typeOrder, bool asc)
        {
            var user = Membership.GetUser() as UsuarioMembership;

            // Ordering and paging are passed to the service, and the stored filter is not applied
            // on this path.
            var data = _servico.CarregarDispositivosInstalador(user.CodigoEmpresa, codigoLocal,take,skip,typeOrder, asc);

            return data.ToJson();
        }

        [HttpGet]
        [ActionName("CarregarTotalDispositivosInstalador")]
        public string CarregarTotalDispositivosInstalador(string codigoLocal)
        {
            var user = Membership.GetUser() as UsuarioMembership;

            // Gets the device count for the company and location separately from the listing.
            var res = _servico.CarregarTotalDispositivosInstalador(user.CodigoEmpresa,codigoLocal);
         
            return res.ToJson();
        }

        [HttpGet]
        [ActionName("CarregarLocaisInstalador")]
        public string CarregarLocaisInstalador()
        {
            var user = Membership.GetUser() as UsuarioMembership;

            var lista = _servico.CarregarLocaisInstalador(user.CodigoEmpresa);
            return lista.ToJson();
        }


        [HttpPost]
        [ActionName("AtivarDispositivoPainel")]
        public string AtivarDispositivoPainel( int codigoDispositivo, int codigoDispositivoInstalado, int codigoPainel)
        {
            // On success the command result carries the activated panel as its object.
            var resultado = _servicoComando.AtivarDispositivoPainel(codigoDispositivo, codigoDispositivoInstalado, codigoPainel);

            if (resultado.Sucesso)
            {
                // The panel object is round-tripped through JSON text only to read its Codigo.
                Paineis painel = resultado.Objeto.ToString().JsonToObject<Paineis>();

                // Joins the panel and device codes with a semicolon, so panel 7 and device 42 give
                // "7;42".
                string CodigoPainelDisp = painel.Codigo.ToString() + ";" + codigoDispositivo.ToString();



                // The joined text is UTF-8 encoded and then Base64 encoded, turning "7;42" into
                // "Nzs0Mg==". The code is returned beside the command result's messages, object
                // and success flag.
                var objeto = new { base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(CodigoPainelDisp)), MensagemErro = resultado.MensagemErro, resultado.MensagemSucesso, resultado.Objeto, resultado.Sucesso };

                return objeto != null ? objeto.ToJson() : string.Empty;
            }

            else
            {
                // On failure the command result goes back unchanged, without a base64 field.
                return resultado.ToJson();
            }
        }

        
        [HttpPost]
        [ActionName("AplicarFiltro")]
        public string AplicarFiltro(ObjetoFiltro obj)
        {
            UsuarioMembership user = Membership.GetUser() as UsuarioMembership;

            var gravarFiltro = _servico.AplicarFiltro(obj, user.CodigoUsuario);

            // After storing, the filter's own location reloads from the first row with the
            // filter's page size and order column, ascending by default.
            if (gravarFiltro) return CarregarDispositivosInstalador(obj.codigoLocal, obj.Take, 0, obj.TypeOrder);

            return string.Empty;

        }

        [HttpGet]
        [ActionName("LimparFiltro")]
        public string LimparFiltro(string codigoLocal,string typeOrder, int take = 10, bool asc = true)
        {
            var user = Membership.GetUser() as UsuarioMembership;

            var limparFiltro = _servico.LimparFiltro(user.CodigoUsuario);

            // Clearing reloads the location's full list with the caller's order column and
            // direction.
            if (limparFiltro) return CarregarDispositivosInstalador(codigoLocal,take, 0, typeOrder, asc);

            return string.Empty;
        }
    }
}
