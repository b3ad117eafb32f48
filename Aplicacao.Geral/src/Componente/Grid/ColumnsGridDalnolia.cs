/*
 * Describes grid columns and builds them for GridDalnolia<T>. ColumnsNameGridDalnolia is a
 * descriptor that turns into a plain or checkbox ColumnsGridDalnolia. GridDalnolia<T> takes its
 * data, creates a column for each property of T, then appends any extra descriptors. It can also
 * put a checkbox selector column first, and it creates default options the first time they are
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aplicacao.Geral.Componente.Estrutura;
using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Utils;

namespace Aplicacao.Geral.Componente.Grid
{
    /// <summary>
    /// A column definition with lower-case public fields. Columns built here never set sortable, so
    /// it stays true. A null width means no width was given.
    /// </summary>
    public class ColumnsGridDalnolia
    {
        public string id;
        public string name;
        public string field;
        public string formatter;
        public bool sortable = true;
        public int? width = null;
    }

    public class ColumnGridDalnoliaCheckbox : ColumnsGridDalnolia
    {
        public string toolTip;
        public string cssClass;
        public bool resizable = false;
    }
    public class ColumnsNameGridDalnolia
    {
        public ColumnsNameGridDalnolia(string Id, string Name, string Field, string formatter_html =null)
        {
            this.Id = Id;
            this.Name = Name;
            this.Field = Field;
            // An empty formatter_html leaves formatter null, so later code sees empty and missing
            // the same way.
            if (!string.IsNullOrEmpty(formatter_html))
                this.formatter = formatter_html;
        }
        public ColumnsNameGridDalnolia(string Id, string Name, string Field, int? width, string formatter_html =null)
        {
            this.Id = Id;
            this.Name = Name;
            if (width.HasValue) this.width = width;
            this.Field = Field;
            if (!string.IsNullOrEmpty(formatter_html))
                this.formatter = formatter_html;
        }
        /// <summary>
        /// Chains to the width overload first, then sets the three checkbox-only values.
        /// </summary>
        public ColumnsNameGridDalnolia(string Id, string Name, string Field, int? width, string formatter_html = null,
            bool resizableCheckBox =false, string cssClassCheckBox = null, string toolTipCheckBox = null) : this(Id, Name, Field, width, formatter_html)
        {
            this.resizableCheckBox = resizableCheckBox;
            this.cssClassCheckBox = cssClassCheckBox;
            this.toolTipCheckBox = toolTipCheckBox;
           
        }

        public ColumnsGridDalnolia GetColumnGridDalnolia()
        {
            // The checkbox-only values are left out of a plain column.
            return new ColumnsGridDalnolia {field = Field, formatter = formatter, id = Id, name = Name, width = width };
        }

        public ColumnGridDalnoliaCheckbox GetColumnGridCheckboxDefinition()
        {
            return new ColumnGridDalnoliaCheckbox
            {
                field = Field,
                formatter = formatter,
                id = Id,
                name = Name,
                width = width,
                resizable = resizableCheckBox,
                cssClass = cssClassCheckBox,
                toolTip = toolTipCheckBox
            };
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public int? width = null;
        public string formatter = null;
        public string Field { get; set; }
        public bool resizableCheckBox { get; set; }
        public string cssClassCheckBox { get; set; }
        public string toolTipCheckBox { get; set; }
    }
    
    public class GridDalnolia<T>
    {
        /// <summary>
        /// Null until CarregarColunas finds a property marked with AttrColumnGrid.
        /// </summary>
        IEnumerable<ColumnsNameGridDalnolia> ColumnsName = null;
        private OptionsGridDalnolia _options { get; set; }

        public GridDalnolia(object data, params ColumnsNameGridDalnolia[] colunasAdicionais)
        {
            if (data == null) throw new Exception("data é obrigatório");
            // A direct cast, so data must really implement IEnumerable<T>. A List<object> passed
            // for a grid of another type throws InvalidCastException, even when every element is
            // of that type.
            Data = (IEnumerable<T>)data;
            _options = null;

            if (Data != null)
                CarregarColunas();

            // Extra descriptors are appended after the columns built from T.
            if (colunasAdicionais != null && colunasAdicionais.Any())
                AddColumn(colunasAdicionais);
        }

        public GridDalnolia(object data, bool gerarCheckBox,  params ColumnsNameGridDalnolia[] colunasAdicionais) : this(data, colunasAdicionais)
        {
            if(gerarCheckBox)
                AddFirstColumnToList();
        }

        public void AddColumn(params ColumnsNameGridDalnolia[] column)
        {
            var list = new List<ColumnsGridDalnolia>();
            // Copying into a new list also evaluates the lazy query left by CarregarColunas. From
            // then on, columns is a fixed List.
            if (columns != null)
                list = columns.ToList();

            list.AddRange(column.Select(x => x.GetColumnGridDalnolia()));

            columns = list;
        }

        void AddFirstColumnToList()
        {
            GeraColunaCheckBox = true;
            List<ColumnsGridDalnolia> list = new List<ColumnsGridDalnolia>();
            if (columns != null)
                list = columns.ToList();

            // The selector column has id "_checkbox_selector", field "sel", width 30 and a
            // checkbox as its header.
            ColumnsNameGridDalnolia checkbox_selector = new ColumnsNameGridDalnolia (
                    "_checkbox_selector",
                    "<input type='checkbox'>",
                    "sel",
                    30,
                    FormatterDalnolia.Criar(TipoFormatterDalnolia.Checkbox),
                    false,
                    "slick-cell-checkboxsel",
                    "Selecione"
                );

            list.Insert(0, checkbox_selector.GetColumnGridCheckboxDefinition());
            columns = list;

        }
        /// <summary>
        /// First creates one column per public property of T, using the name as id and title. If
        /// any property carries AttrColumnGrid, the columns are replaced by one per marked property
        /// only, and unmarked properties are dropped. For example, with Id, Nome
        /// [AttrColumnGrid("Cliente")] and Cidade, the only column is field Nome, id Nome, title
        /// Cliente.
        /// </summary>
        void CarregarColunas()
        {
            var properties = typeof(T).GetProperties();
            List<string> propertiesName = properties.Select(m => m.Name).ToList();

            // This query is deferred and runs each time columns is enumerated, until something
            // copies it into a list.
            columns = propertiesName.Select(col => new ColumnsGridDalnolia { field = col, id = col, name = col });

            List<ColumnsNameGridDalnolia> list = new List<ColumnsNameGridDalnolia>();

            if (ColumnsName != null)
                list = ColumnsName.ToList();

            var props = typeof(T).GetProperties().Where(m => Attribute.IsDefined(m, typeof(AttrColumnGrid)));
            foreach (var prop in props)
            {
                // Passing true also returns attributes inherited from base declarations, matching
                // Inherited = true on the attribute types.
                var attrs = prop.GetCustomAttributes(true);
                var nameField = prop.Name;
                string id = null;
                string title = null;
                string formatter = null;
                int? width = null;
              
                foreach (var attr in attrs)
                {
                    var attrColumn = attr as AttrColumnGrid;
                    var attrFormatterColumn = attr as AttrFormatterColumnGrid;
                    var attrIdColumn = attr as AttrIdColumnGrid;
                    var attrWidthColumn = attr as AttrWidthColumnGrid;

                    if (attrColumn != null)
                        title = attrColumn.Titulo;
                    if (attrFormatterColumn != null)
                        formatter = attrFormatterColumn.Formatter;
                    if (attrIdColumn != null)
                        id = attrIdColumn.Id;
                    if(attrWidthColumn != null)
                        width = attrWidthColumn.Width;
                }

                // A missing title or id falls back to the property name. A missing width or
                // formatter stays null.
                if (title == null)
                    title = nameField;
                if (id == null)
                    id = nameField;

                list.Add(new ColumnsNameGridDalnolia(id, title, nameField, width, formatter));
            }

            if (list.Any())
                ColumnsName = list;


            if (ColumnsName != null)
            {
                // A left join of the descriptors onto the default columns. The projection ignores
                // c and uses only the descriptor's values. Property names are unique, so each
                // marked property yields one column, in the order returned by GetProperties.
                columns = ColumnsName
                .GroupJoin(columns, x => x.Field, c => c.field, (x, left) => new { x, left })
                .SelectMany(
                m => m.left.DefaultIfEmpty(),
                (m, c) => new ColumnsGridDalnolia
                {
                    field = m.x.Field,
                    id = m.x.Id,
                    name = m.x.Name,
                    width = m.x.width, 
                    formatter = m.x.formatter
                });
            }
        }
        public IEnumerable<T> Data { get; set; }
        public IEnumerable<ColumnsGridDalnolia> columns { get; set; }
        /// <summary>
        /// The constructor leaves _options null, so the first read creates default settings. Later
        /// reads return that same instance. There is no setter, so callers change options by
        /// editing its fields.
        /// </summary>
        public OptionsGridDalnolia options
        {
            get
            {
                if(_options == null)
                {
                    _options = new OptionsGridDalnolia();
                    return _options;
                }
                return _options;
            }
        }
        public bool GeraColunaCheckBox { get; set; }
    }

    public class OptionsGridDalnolia
    {
        public bool enableCellNavigation = false;
        public bool enableColumnReorder = true;
        public bool forceFitColumns = true;
        public bool syncColumnCellResize = true;
        public bool multiColumnSort = true;
        public int headerRowHeight = 25;
        public int rowHeight = 25;
        public bool enableAsyncPostRender = true;
    }
}
