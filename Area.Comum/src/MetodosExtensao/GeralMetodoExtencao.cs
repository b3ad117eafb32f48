/*
 * Extension helpers that turn enum values into display text and lists into tables and delimited
 * text. ToDataTable reflects over T, keeps only properties marked AttrColumnGrid and fills one row
 * per item, and ToCSV writes any DataTable as a header line plus one line per row. BaseType
 * unwraps Nullable<T> property types, because a DataTable column cannot be declared with a
 * nullable type.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.ComponentModel;
using System.Reflection;
using IP = InfraEstrutura.Dados;

using System.Data;
using System.Text;
using Aplicacao.Geral.Componente.Estrutura;

namespace Area.Comum.MetodosExtensao
{
    public static class GeralMetodoExtencao
    {
        public static string GetDescricao(this Enum enumerador)
        {
            var fieldInfo = enumerador.GetType().GetField(enumerador.ToString());

            var attributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            // Uses the first Description attribute's text, otherwise the member name; for example,
            // a member without [Description] returns its own name.
            if (attributes.Length > 0)
                return attributes[0].Description;
            else
                return enumerador.ToString();
        }

        public static DataTable ToDataTable<T>(this IEnumerable<T> items)
        {
            var tb = new DataTable(typeof(T).Name);

            // The same props array sets the column order and the value order of each row, so
            // columns and values line up by index.
            PropertyInfo[] props = typeof(T).GetProperties().Where(x=>Attribute.IsDefined(x, typeof(AttrColumnGrid))).ToArray();

            foreach (var prop in props)
            {
                object[] atributos = prop.GetCustomAttributes(true);
                string titulo = prop.Name;
                // If several AttrColumnGrid attributes are present, the last one's Titulo wins; a
                // null Titulo falls back to the property name below.
                foreach (object atributo in atributos)
                {
                    AttrColumnGrid attr = atributo as AttrColumnGrid;
                    if (attr != null) titulo = attr.Titulo;
                }
                if (titulo == null) titulo = prop.Name;
                
                tb.Columns.Add(titulo, BaseType(prop.PropertyType));
            }

            foreach (var item in items)
            {
                var values = new object[props.Length];
                for (var i = 0; i < props.Length; i++)
                {
                    values[i] = props[i].GetValue(item, null);
                }

                tb.Rows.Add(values);
            }
            return tb;
        }

        public static string ToCSV(this DataTable table, string delimitador)
        {
            var result = new StringBuilder();

            for (int i = 0; i < table.Columns.Count; i++)
            {
                result.Append(table.Columns[i].ColumnName);
                // The last column ends the line with \n; every other column is followed by the
                // delimiter.
                result.Append(i == table.Columns.Count - 1 ? "\n" : delimitador);
            }

            foreach (DataRow row in table.Rows)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    result.Append(row[i].ToString());
                    result.Append(i == table.Columns.Count - 1 ? "\n" : delimitador);
                }
            }

            // Removes the trailing line break, so with no rows the result is just the header line.
            return result.ToString().TrimEnd(new[] { '\r', '\n' });
        }

        private static Type BaseType(Type oType)
        {
            // For example, int? becomes int; non-nullable and reference types come back unchanged.
            if (oType != null && oType.IsValueType && oType.IsGenericType && oType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                return Nullable.GetUnderlyingType(oType);
            }
            return oType;
        }
    }
}
