/*
 * Declares four property attributes that GridDalnolia<T>.CarregarColunas reads to set a column's
 * title, id, width and formatter. CarregarColunas only looks at properties that carry
 * AttrColumnGrid, so the other three attributes have no effect on a property that lacks it.
 */
using System;

namespace Aplicacao.Geral.Componente.Estrutura
{

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class AttrColumnGrid :Attribute
    {
        public string Titulo { get; set; }
        /// <summary>
        /// With no title given, CarregarColunas uses the property name as the column title.
        /// </summary>
        public AttrColumnGrid()
        {
            
        }
        public AttrColumnGrid(string titulo)
        {
            Titulo = titulo;
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class AttrFormatterColumnGrid : Attribute
    {
        public string Formatter { get; set; }
        /// <summary>
        /// The formatter string is built once, when the attribute is instantiated, by
        /// FormatterDalnolia.Criar, and is then read as it stands.
        /// </summary>
        public AttrFormatterColumnGrid(TipoFormatterDalnolia tipo, string texto = null, string css = null, string style = null)
        {
            Formatter = FormatterDalnolia.Criar(tipo ,texto, css, style);
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class AttrIdColumnGrid : Attribute
    {
        public string Id { get; set; }
        public AttrIdColumnGrid(string id)
        {
            Id = id;
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class AttrWidthColumnGrid : Attribute
    {
        public int Width { get; set; }
        public AttrWidthColumnGrid(int width)
        {
            Width = width;
        }
    }
}
