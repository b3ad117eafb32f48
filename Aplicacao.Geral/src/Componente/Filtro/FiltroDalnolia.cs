/*
 * Builds and edits a set of grid filter items, keyed by name, in ItensFiltro.
 * CarregaItensFiltroGrid creates one list filter per selected grid column, using the distinct
 * values found in the grid's data. The Add* methods append further items to the same dictionary.
 * AddFormatterItem, AddItensFiltro and RenomearItem change an item that already exists.
 * FiltroDalnolia<T> loads the items from a grid and can then reorder them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aplicacao.Geral.Componente.Grid;

namespace Aplicacao.Geral.Componente.Filtro
{
    public class FiltroDalnolia : FiltroDalnoliaCore
    {
        public FiltroDalnolia()
        {
        }
        public FiltroDalnolia(Dictionary<string, ItemFiltroDalnolia> itensFiltro)
        {
            ItensFiltro = itensFiltro;
        }
    }

    public class FiltroDalnolia<T>  : FiltroDalnoliaCore
    {
        public FiltroDalnolia(GridDalnolia<T> grid, IEnumerable<string> includeColumns = null, IEnumerable<string> excludeColumns = null, IEnumerable<string> ordenacaoDesejada = null)
        {
            CarregaItensFiltroGrid(grid, includeColumns, excludeColumns);
            // The named items come first, in the given order; the others keep their order after them.
            if (ordenacaoDesejada != null)
            {
                var ordem = ordenacaoDesejada.ToList();
                // Keys that are not in ordem get the rank ordem.Count. With keys A, B, C and ordem
                // [C, A], the ranks are 2, 0, 1, and the stable OrderBy gives C, A, B.
                ItensFiltro = ItensFiltro.OrderBy(i => ordem.Contains(i.Key) ? ordem.IndexOf(i.Key) : ordem.Count).ToDictionary(i => i.Key, i => i.Value);
            }
        }
    }

    public  abstract class FiltroDalnoliaCore
    {
        public IDictionary<string, ItemFiltroDalnolia> ItensFiltro { get; set; }

        /// <param name="includeColumns"> deixar nul para incluir todas as colunas( incluido as colunas com o atributo formatter)</param>
        public void CarregaItensFiltroGrid<T>(GridDalnolia<T> grid, IEnumerable<string> includeColumns = null, IEnumerable<string> excludeColumns = null)
        {
            List<ColumnsGridDalnolia> columns = grid.columns.ToList();
            List<string> propertiesName = typeof(T).GetProperties().Select(m => m.Name).ToList();

            // The Join keeps only columns whose field is a property of T, so extra columns with
            // other fields are dropped. A column is kept if it is not excluded, or if it is
            // included, or if neither list is given. Because these tests are joined by "or",
            // include [A] together with exclude [A] still keeps A.
            var colunas = propertiesName.Join(columns, x => x, c => c.field, (x, c) => new { x, c })
                .Where(c => (excludeColumns != null && !excludeColumns.Contains(c.c.field))
                            || (includeColumns != null && includeColumns.Contains(c.c.field))
                            || (excludeColumns == null && includeColumns == null)).Select(c => c.c);

            var itens = new Dictionary<string, ItemFiltroDalnolia>();
            foreach (var column in colunas)
            {
                // DistinctValue returns null for a DateTime property, so such a column gets no
                // filter. ContainsKey skips a field that appears twice in the grid's columns.
                List<string> distinctValues = DistinctValue(grid.Data, column.field);
                if(distinctValues != null &&distinctValues.Any() && !itens.ContainsKey(column.field))
                    itens.Add(column.field, new ItemFiltroDalnolia(column.field, column.name, 
                        distinctValues.Where(x => !string.IsNullOrEmpty(x))
                       , TipoFiltro.Lista));
            }

            // Replaces the whole dictionary, so any item added before this call is lost.
            ItensFiltro = itens;
        }
        public void AddItemFiltroPersonalizado(string nome, string titulo, string template)
        {
            var result = new Dictionary<string, ItemFiltroDalnolia>();
            // When ItensFiltro has entries, it must hold a Dictionary<string, ItemFiltroDalnolia>,
            // because it is cast and changed in place. When it is null or empty, a new dictionary
            // takes its place.
            if (ItensFiltro != null && ItensFiltro.Any())
                result = (Dictionary<string, ItemFiltroDalnolia>)ItensFiltro;

            // Dictionary.Add throws if nome is already a key. Custom items have no values and
            // AutoComplet set to false.
            result.Add(nome, new ItemFiltroDalnolia(nome, titulo, null, TipoFiltro.Personalizado, false , template));

            ItensFiltro = result;
        }

        public void AddItemFiltroCheckbosSemPesquisa(string nome, string titulo, List<string> itens)
        {
            var result = new Dictionary<string, ItemFiltroDalnolia>();
            if (ItensFiltro != null && ItensFiltro.Any())
                result = (Dictionary<string, ItemFiltroDalnolia>)ItensFiltro;

            // A list item with AutoComplet false, meaning a checkbox list without search.
            result.Add(nome, new ItemFiltroDalnolia(nome, titulo, itens, TipoFiltro.Lista, false));

            ItensFiltro = result;
        }

        public void AddItemFiltroCheckboxComPesquisa(string nome, string titulo, List<string> itens, object data = null)
        {
            var result = new Dictionary<string, ItemFiltroDalnolia>();
            if (ItensFiltro != null && ItensFiltro.Any())
                result = (Dictionary<string, ItemFiltroDalnolia>)ItensFiltro;

            // The same kind of list item, with AutoComplet true, and data is kept in Data.
            result.Add(nome, new ItemFiltroDalnolia(nome, titulo, itens, TipoFiltro.Lista, true, null, null, data));

            ItensFiltro = result;
        }
        public void AddFormatterItem(string nome, string formatter)
        {
            var result = new Dictionary<string, ItemFiltroDalnolia>();
            // There is no null check here, so ItensFiltro must already be set.
            if (ItensFiltro.Any())
                result = (Dictionary<string, ItemFiltroDalnolia>)ItensFiltro;

            var item = result.Where(x => x.Key == nome).FirstOrDefault();
            // If nome is not a key, FirstOrDefault returns a default pair whose Value is null, so
            // nome must already exist before this is called.
            item.Value.Formatter = formatter;

            ItensFiltro = result;
        }

        /// <summary>
        /// The parameter hides the property of the same name, so the property is reached through
        /// this.
        /// </summary>
        public void AddItensFiltro(string nome, IEnumerable<string> ItensFiltro)
        {
            var result = new Dictionary<string, ItemFiltroDalnolia>();
            if (this.ItensFiltro.Any())
                result = (Dictionary<string, ItemFiltroDalnolia>)this.ItensFiltro;

            var item = result.Where(x => x.Key == nome).FirstOrDefault();
            item.Value.ItensFiltro = ItensFiltro;

            this.ItensFiltro = result;
        }

        public void RenomearItem(string nome, string titulo)
        {
            var result = new Dictionary<string, ItemFiltroDalnolia>();
            if (ItensFiltro.Any())
                result = (Dictionary<string, ItemFiltroDalnolia>)ItensFiltro;

            var item = result.Where(x => x.Key == nome).FirstOrDefault();
            item.Value.Titulo = titulo;

            ItensFiltro = result;
        }

        public object GetPropValue(object obj, string name)
        {
            // Walks a dotted path one property at a time. For example, "Cliente.Nome" reads
            // Cliente and then reads Nome from its value. It returns null as soon as a value is
            // null or a name has no public property.
            foreach (string part in name.Split('.'))
            {
                if (obj == null) { return null; }

                Type type = obj.GetType();
                System.Reflection.PropertyInfo info = type.GetProperty(part);
                if (info == null) { return null; }

                obj = info.GetValue(obj, null);
            }
            return obj;
        }

        public T GetPropValue<T>(object obj, string name)
        {
            object retval = GetPropValue(obj, name);
            if (retval == null) { return default(T); }

            // A null result gives default(T). Otherwise this is an unboxing or reference cast, so
            // a boxed int read as long throws InvalidCastException.
            return (T)retval;
        }

        List<string> DistinctValue<T>(IEnumerable<T> items, string property)
        {
            // The property is looked up on the static type T, not on each item's runtime type.
            var propertyInfo = typeof(T).GetProperty(property);

            
            // Only DateTime itself is matched. A DateTime? property is listed like any other
            // property.
            if (propertyInfo.PropertyType == typeof(DateTime))
                return null;

            // Values are turned into strings before Distinct, then sorted by the default string
            // comparer.
            return items.Select(x => (propertyInfo.GetValue(x, null)!= null)? propertyInfo.GetValue(x,null).ToString():"").Distinct().OrderBy(it => it).ToList();
        }

    }
    public partial class ItemFiltroDalnolia
    {
        /// <summary>
        /// The default of true is kept when the constructor's autoComplet argument is null.
        /// </summary>
        public bool AutoComplet = true;
        public int CountChecked = 0;
        public string Formatter = null;

        public ItemFiltroDalnolia(string nome, string titulo, IEnumerable<string> itensFiltro, TipoFiltro tipoFiltro, bool? autoComplet = null, string template = null, string formatter = null, object data = null)
        {
            ItensFiltro = itensFiltro;
            TipoFiltro = tipoFiltro;
            Nome = nome;
            Titulo = titulo;
            if (autoComplet != null)
                AutoComplet = autoComplet.Value;
            Template = template;
            Formatter = formatter;
            Data = data;

        }
        public IEnumerable<string> ItensFiltro { get; set; }
        public object Data { get; set; }
        public TipoFiltro TipoFiltro { get; set; }

        public string Pesquisa { get; set; }
        public string Nome { get; set; }
        public string Titulo { get; set; }
        public string Template { get; set; }
        public string DataItemPersonalizado { get; set; }
    }
}
