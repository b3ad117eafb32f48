/*
 * Builds a formatter string from the Description text of a TipoFormatterDalnolia value (its name
 * when it has no DescriptionAttribute), filling the {texto}, {class} and {style} placeholders from
 * the arguments.
 */
using Aplicacao.Geral.Componente.Utils;
using System;

namespace Aplicacao.Geral.Componente.Estrutura
{
    public class FormatterDalnolia
    { 
        public static string Criar(TipoFormatterDalnolia tipo, string texto =  null, string css=null, string style = null)
        {
            var formatter = tipo.Descricao();

            if (!string.IsNullOrEmpty(texto))
                formatter = FormataTexto(formatter, texto);
            if (!string.IsNullOrEmpty(css))
                formatter = FormataCss(formatter, css);
            if (!string.IsNullOrEmpty(style))
                formatter = FormataStyle(formatter, style);

            // A placeholder whose argument is null or empty is removed, not left in place; for
            // example a template "<i {class}>{texto}</i>" with only texto "x" becomes "<i >x</i>".
            return formatter.Replace("{style}", "").Replace("{class}", "").Replace("{texto}", "");
        }

        private static string FormataStyle(string formatter, string style)
        {
            // Values are inserted exactly as given, inside single quotes and with no escaping.
            return formatter.Replace("{style}", "style='" + style + "'");
        }
        private static string FormataCss(string formatter, string css)
        {
            return formatter.Replace("{class}", "class='" + css + "'");
        }
        private static string FormataTexto(string formatter, string texto)
        {
            return formatter.Replace("{texto}", texto);
        }
    }
}
