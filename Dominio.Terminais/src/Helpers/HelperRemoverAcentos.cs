/*
 * Strips diacritics from a string. FormD splits accented letters into a base letter plus combining
 * marks, NonSpacingMark characters are dropped, and FormC recomposes the rest, so "ação" becomes
 * "acao".
 */
using System;
using System.Text;
using System.Globalization;

namespace Dominio.Terminais.Helpers
{
    public static class HelperRemoverAcentos
    {
        public static string RemoverAcentos(this string text)
        {
            var normalizado = text.Normalize(NormalizationForm.FormD);
            var builder = new StringBuilder();

            foreach (var c in normalizado)
            {
                var categoria = CharUnicodeInfo.GetUnicodeCategory(c);
                if (categoria != UnicodeCategory.NonSpacingMark)
                {
                    builder.Append(c);
                }
            }

            return builder.ToString().Normalize(NormalizationForm.FormC);
        }
    }
}
