/*
 * Extension helpers: one reads the Description attribute of an enum value, and two overloads add
 * eager-load paths to an Entity Framework query and return it untracked.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace InfraEstrutura.Geral
{
    public static class MetodosExtensao
    {
        public static string GetEnumDescription(this Enum value)
        {
            // The field is found by the name that ToString gives, so the description comes from
            // the member's declaration.
            FieldInfo fi = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Only the first Description is used; without one, the member name is returned.
            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }


        /// <summary>
        /// Aggregate chains one Include per expression, in the given order. A null array adds no
        /// includes.
        /// </summary>
        public static IQueryable<T> IncludeMultiple<T>(this IQueryable<T> query, params Expression<Func<T, object>>[] includes) where T : class
        {
            if (includes != null)
            {
                query = includes
                .Aggregate(query, (current, include) => current.Include(include));
            }

            // This is applied in every case, so the context does not track the entities the query
            // returns.
            query = query.AsNoTracking();
            return query;
        }

        /// <summary>
        /// Same as the expression overload, but takes dotted navigation paths as strings and
        /// applies them in a loop.
        /// </summary>
        public static IQueryable<T> IncludeMultiple<T>(this IQueryable<T> query, params string[] includes) where T : class
        {
            if (includes != null)
            {
                for (int i = 0; i < includes.Length; ++i)
                {
                    query = query.Include(includes[i]);
                }
            }

            query = query.AsNoTracking();
            return query;
        }
    }
}
