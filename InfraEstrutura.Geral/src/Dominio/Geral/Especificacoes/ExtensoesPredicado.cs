using System;
using System.Linq.Expressions;

namespace Dominio.Geral.Especificacoes
{
    public static class ExtensoesPredicado
    {
        /// <summary>
        /// Predicado satisfeito quando um dos dois é: os critérios de uma lista montados um a um.
        /// </summary>
        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> primeiro, Expression<Func<T, bool>> segundo)
        {
            return primeiro.Compose(segundo, Expression.OrElse);
        }
    }
}
