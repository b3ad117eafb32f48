using System;
using System.Collections.Generic;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class Menu
    {
        public int Codigo { get; set; }
        public string Titulo { get; set; }
        public string Descricao { get; set; }
        public string Url { get; set; }
        public string Visivel { get; set; }
        /// <summary>
        /// Self-referencing: ItemMenu and listaSubMenus both point at Menu, and CodigoMenu may be
        /// null. A recursive walk over submenus depends on the data having no cycle.
        /// </summary>
        public int? CodigoMenu { get; set; }
        public string ConfiguracaoIcone { get; set; }
        public string ConfiguracaoBotao { get; set; }
        public string Desabilitado { get; set; }
        public string Mobile { get; set; }
        public string LinkExterno { get; set; }
        public string Silverlight { get; set; }
        public int? CodigoPerfil { get; set; }

        public virtual Menu ItemMenu { get; set; }
        public virtual ICollection<Menu> listaSubMenus { get; set; }
    }
}
