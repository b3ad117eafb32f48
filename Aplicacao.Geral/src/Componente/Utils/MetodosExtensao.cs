/*
 * Returns an enum value's DescriptionAttribute text, falling back to the value's name when it has
 * none.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Aplicacao.Geral.Componente.Utils
{
    public static class MetodosExtensao
    {
        public static string Descricao(this Enum enumerador)
        {
            // The value must be one named member. A combination of flags or an undefined number
            // does not give a field name through ToString, so fi is null.
            var fi = enumerador.GetType().GetField(enumerador.ToString());

            var atributos = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if(atributos.Length > 0)
                return atributos.FirstOrDefault().Description;

            return enumerador.ToString();
        }
    }
}
