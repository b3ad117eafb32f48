/*
 * Sorts any sequence by a property named at run time, ascending or descending. It builds a
 * key-selector lambda for that property and calls the matching generic Queryable sort method
 * through reflection.
 */
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace InfraEstrutura
{
    public static class GenericOrderer
    {
        public static IOrderedQueryable<T> OrderBy<T>(this IEnumerable<T> source, string property, bool asc)
        {
            string methodName = asc ? "OrderBy" : "OrderByDescending";
            IQueryable<T> _source = source.AsQueryable();
            object _exp = ExpressionBuilder.GenerateKeySelector<T>(property);
            // Takes the first Queryable method with that name, then binds its type arguments to T
            // and to the property's own type.
            MethodInfo m = typeof(Queryable).GetMethods().Where(x => x.Name == methodName).ElementAt(0);
            m = m.MakeGenericMethod(typeof(T), ExpressionBuilder.GetPropertyType<T>(property));
            return (IOrderedQueryable<T>)m.Invoke(null, new object[] { _source, _exp });
        }
    }
}
