/*
 * Holds the top-level menu entries and, keyed by each first-level menu code, their submenu lists.
 * The constructor starts both collections empty, so callers can add entries without null checks.
 */
using Contexto.Operacao.Entidades;
using System.Collections.Generic;
using System.Web;

namespace Area.Operacao.ViewModels.Comum
{
    public class MenuViewModel
    {
        #region Construtores

        public MenuViewModel()
        {
            this.ItensMenu = new List<ListaMenuViewModel>();
            this.ItensSubMenu = new Dictionary<int, List<ListaMenuViewModel>>();
        }

        #endregion

        #region Propriedades

        public List<ListaMenuViewModel> ItensMenu { get; set; }
        //Chave - Código do menu de primeiro nivel
        //Valor - Lista de submenus
        public Dictionary<int, List<ListaMenuViewModel>> ItensSubMenu { get; set; }
        #endregion
    }
}
