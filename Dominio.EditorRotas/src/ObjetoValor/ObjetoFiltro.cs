/*
 * Carries a page size, an order keyword and a list of filter items. IsValid both checks and prunes
 * that list.
 */
#region using directives

using InfraEstrutura.Filtro;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Dominio.EditorRotas.ObjetoValor
{
    public class ObjetoFiltro
    {
        #region Properties

        public int Take { get; set; }

        public string TypeOrder { get; set; }

        public IEnumerable<ItemFiltro> ItensFiltro { get; set; }
        #endregion

        /// <summary>
        /// Not a pure check: every call replaces ItensFiltro with a list that keeps only items
        /// whose Pesquisa holds values. It returns false when ItensFiltro is null or nothing
        /// remains.
        /// </summary>
        public bool IsValid()
        {
            if (ItensFiltro == null)
                return false;

            List<ItemFiltro> filtrosValidos = ItensFiltro.ToList();
            filtrosValidos.RemoveAll(x => x.Pesquisa == null || x.Pesquisa.Count == 0);
            ItensFiltro = filtrosValidos;
            return ItensFiltro.Count() > 0;
        }
    }
}
