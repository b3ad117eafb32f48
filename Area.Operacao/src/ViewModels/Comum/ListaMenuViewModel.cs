/*
 * Wraps a Menu entity for display and builds each item's link from the user guid and two client
 * URLs. Most properties read straight from the wrapped menu, not from the members inherited from
 * Menu. ItensMenu wraps every submenu in a new instance carrying the same guid and URLs, so the
 * whole tree shares them.
 */
using Contexto.Operacao.Entidades;
using InfraEstrutura;
using System.Linq;
using System.Collections.Generic;
using System.Web;

namespace Area.Operacao.ViewModels.Comum
{
    public class ListaMenuViewModel : Menu
    {
        private Menu _menu;

        public string UrlClient;
        public string UrlDBClient;
        public string GuidUsuario;

        public ListaMenuViewModel(Menu menu, string guidUsuario, string urlClient,string urlDBClient)
        {
            _menu = menu;
            UrlClient = urlClient;
            UrlDBClient = urlDBClient;
            GuidUsuario = guidUsuario;
        }

        public int Codigo
        {
            get { return _menu.Codigo; }
        }
        public string Titulo
        {
            get { return _menu.Titulo; }
        }
        public string Descricao
        {
            get { return _menu.Descricao; }
        }
        public string Url
        {
            get
            {
                // An item where both LinkExterno and Silverlight convert to true gets
                // "{UrlClient}/{menu Url}?u={guid}&wb={UrlDBClient}". A Silverlight item that is
                // not external uses its own Url as a format string, with the guid as {0}. Every
                // other item returns the stored Url unchanged.
                if (_menu.LinkExterno.ToBool() && _menu.Silverlight.ToBool())
                {
                    return string.Format("{0}/{3}?u={2}&wb={1}", UrlClient, UrlDBClient, GuidUsuario, _menu.Url);
                }
                else if (!_menu.LinkExterno.ToBool() && _menu.Silverlight.ToBool())
                {
                    return string.Format(_menu.Url, GuidUsuario);
                }
                else
                {
                    return _menu.Url;
                }
            }
        }
        public string ConfiguracaoIcone
        {
            get { return _menu.ConfiguracaoIcone; }
        }
        public string ConfiguracaoBotao
        {
            // Falls back to a default button CSS class when the menu has none.
            get { return _menu.ConfiguracaoBotao != null ? _menu.ConfiguracaoBotao : "btn btn-Menu1"; }
        }
        public string Desabilitado
        {
            get { return _menu.Desabilitado; }
        }
        public string Mobile
        {
            get { return _menu.Mobile; }
        }
        public bool UsarPath
        {
            // True only for external items that are not Silverlight, which take the last branch of
            // Url.
            get { return _menu.LinkExterno.ToBool() && !_menu.Silverlight.ToBool(); }
        }
        public ICollection<ListaMenuViewModel> ItensMenu
        {
            // Builds a new list of wrappers on every read, so changes made to the returned
            // collection are not kept.
            get
            { return _menu.listaSubMenus.Select(a => new ListaMenuViewModel(a,GuidUsuario,UrlClient,UrlDBClient)).ToList(); }
        }
    }
}
