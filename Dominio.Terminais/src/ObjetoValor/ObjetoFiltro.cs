/*
 * Describes a list query, with a row limit, an order type, a local code and named filter items
 * that each carry search values.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Terminais.ObjetoValor
{
    public class ObjetoFiltro
    {
        public int Take { get; set; }
        public string TypeOrder { get; set; }
        public IEnumerable<ItemFiltro> ItensFiltro { get; set; }
        public string codigoLocal { get; set; }
        /// <summary>
        /// Not read-only: it replaces ItensFiltro with a copy that drops every item whose Pesquisa
        /// is null or empty, then returns whether any remain. For example, items with values [1],
        /// [] and null leave one item and return true. A null ItensFiltro returns false and is left
        /// as null.
        /// </summary>
        public bool IsValid()
        {
            if (ItensFiltro == null)
                return false;

            var lista = ItensFiltro.ToList();
            lista.RemoveAll(x => x.Pesquisa == null || x.Pesquisa.Count == 0);
            ItensFiltro = lista;

            return ItensFiltro.Count() > 0;
        }
    }

    public class ItemFiltro
    {
        public string Nome { get; set; }
        public List<object> Pesquisa { get; set; }
    }
}
