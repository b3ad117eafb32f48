/*
 * Serves the device list screen as JSON. Reads come from the query service, and saves and deletes
 * go through the command service. Each action except deletion reads the signed-in membership user
 * and scopes its data to that user's company. A per-user filter held by the query service links
 * the actions: AplicarFiltro stores it, LimparFiltro clears it, and both then reload the first
 * page through CarregarDispositivos, which applies the filter before ordering and paging.
 */
using InfraEstrutura;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using InfraEstrutura.Acesso;
using System.Web.Security;
using Dominio.Terminais.ObjetoValor;
using Dominio.Terminais.Contratos.Aplicacao;
using System.Linq;
using Area.Terminais.ViewModel;
using Aplicacao.Geral.Componente.Grid;
using Aplicacao.Geral.Componente.Filtro;
using Contexto.Terminais.Entidades;

namespace Area.Terminais.Controllers
{
    public class DispositivosController : Controller
    {
        #region Dependencias

        /// <summary>
        /// Read side: device queries plus storing, reading and clearing the per-user filter.
        /// </summary>
        private readonly ITerminaisConsultaServico _servico;
        /// <summary>
        /// Write side: saving and deleting devices.
        /// </summary>
        private readonly ITerminaisComandoServico _servicoComando;

        #endregion Dependencias

        #region Construtor

        public DispositivosController(ITerminaisConsultaServico servico, ITerminaisComandoServico servicoComando)
        {
            _servico = servico;
            _servicoComando = servicoComando;
        }

        #endregion Construtor
        // GET: Dispositivos

        public ActionResult Index()
        {
            // Opening the page resets the user's stored filter; the JSON that LimparFiltro returns
            // is discarded, so only its effect on the stored filter matters here.
            LimparFiltro("Descricao", 10);
            return View();
        }
        [HttpPost]
        public string SalvarDispositivo(DispositivoEdicao dispositivo)
        {
            UsuarioMembership user = Membership.GetUser() as UsuarioMembership;

            // The company always comes from the signed-in user and overwrites whatever the posted
            // form carried.
            dispositivo.CodigoEmpresa = user.CodigoEmpresa;

            var resultado = _servicoComando.SalvarDispositivo(dispositivo);

            // With no saved object there is nothing to reload, so the command result is returned
            // unchanged.
            if (resultado?.Objeto == null)
            {
                return resultado.ToJson();
            }

            // The command result holds the saved device as an object, which is turned into JSON
            // text and parsed back only to read its Codigo.
            DispositivosTerminal disp = resultado.Objeto.ToString().JsonToObject<DispositivosTerminal>();

            // Replaces the object with the device as CarregarDispositivoPorCodigo loads it for
            // this company, the same shape the GET action returns.
            resultado.Objeto = _servico.CarregarDispositivoPorCodigo(disp.Codigo, user.CodigoEmpresa);

            return resultado.ToJson();

        }


        [HttpPost]
        public string ExcluirDispositivo(int codigoDispositivo)
        {
            var resultado = _servicoComando.ExcluirDispositivo(codigoDispositivo);

            if (resultado != null)
            {
                return resultado.ToJson();
            }

            // A null command result yields an empty response body.
            return string.Empty;
        }

        [HttpGet]
        public string CarregarDispositivoPorCodigo(int codigoDispositivo)
        {
            var user = Membership.GetUser() as UsuarioMembership;

            var resultado = _servico.CarregarDispositivoPorCodigo(codigoDispositivo, user.CodigoEmpresa);
            
            return resultado.ToJson();
        }

        [HttpGet]
        public string CarregarDispositivos(int take, int skip, string typeOrder = "Descricao", bool asc = true)
        {
            var user = Membership.GetUser() as UsuarioMembership;

            // This is null when the user has no stored filter, and then the full list is used.
            ObjetoFiltro filtro = _servico.CarregarFiltroCache(user.CodigoUsuario);

            var data = _servico.CarregarDispositivos(user.CodigoEmpresa).Dispositivos;

            var lista = data.ToList();

            GridDalnolia<DispositivoOV> gridDalnolia;
            FiltroDalnolia<DispositivoOV> filterDalnolia;

            //se for válido, recupera os itens do filtro no cache 
            if (filtro != null && filtro.IsValid())
            {
                var parameters = new Dictionary<string, List<Object>>();

                // Select with a side-effecting lambda, forced to run by ToList, copies each filter
                // item's name and search values into the dictionary; Dictionary.Add throws if two
                // items share a name.
                filtro.ItensFiltro.Select(x => { parameters.Add(x.Nome, x.Pesquisa); return x; }).ToList();//Adiciona os paramentros a lista

                var predicate = ExpressionBuilder.GenerateFilterPredicate<DispositivoOV>(parameters);//monta o filtro

                // The predicate runs over the in-memory list, not over a database query.
                lista = data.AsQueryable().Where(predicate).ToList(); //aplica o filtro
            }

            // The list is filtered first, then ordered by the named column, then paged. With 25
            // matching devices, skip 10 and take 10, the grid gets items 11 to 20.
            gridDalnolia           = new GridDalnolia<DispositivoOV>(lista.OrderBy(typeOrder, asc).Skip(skip).Take(take));
            // Filter choices are built from the unfiltered data so every value stays selectable,
            // and Codigo is left out.
            filterDalnolia = new FiltroDalnolia<DispositivoOV>(new GridDalnolia<DispositivoOV>(data), excludeColumns: new[] { "Codigo" });

            if (filterDalnolia.ItensFiltro.Count > 0) filterDalnolia.RenomearItem("Descricao", "Dispositivo");

            // QuantidadeTotal is the filtered count before paging: 25 in the example above, not
            // the page size.
            var model = new DispositivosViewModel() { Grid = gridDalnolia, Filtro= filterDalnolia,QuantidadeTotal=lista.Count };

            return model.ToJson();
        }

        [HttpPost]
        public string AplicarFiltro(ObjetoFiltro obj)
        {
            var user = Membership.GetUser() as UsuarioMembership;

            var gravarFiltro = _servico.AplicarFiltro(obj, user.CodigoUsuario);

            // After storing, the list reloads from the first page with the filter's own page size
            // and order column; order is ascending by default.
            if(gravarFiltro) return CarregarDispositivos(obj.Take,0,obj.TypeOrder);

            return string.Empty;
        }

        [HttpGet]
        public string LimparFiltro(string typeOrder, int take = 10, bool asc = true)
        {
            var user = Membership.GetUser() as UsuarioMembership;

            var limparFiltro = _servico.LimparFiltro(user.CodigoUsuario);

            // Same reload as AplicarFiltro, but with the caller's order column and direction.
            if(limparFiltro) return CarregarDispositivos(take, 0, typeOrder, asc);

            return string.Empty;
        }
    }
}
