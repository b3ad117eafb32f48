/*
 * Extension checks for null objects and for lists, letting callers test possibly null values
 * fluently.
 */
using System.Collections.Generic;

namespace InfraEstrutura.MetodosExtencao
{
    public static class GeralMetodoExtencao
    {
        public static bool IsNotNull<T>(this T res) where T : class, new()
        {
            return res != null;
        }

        public static bool IsNotNull<T>(this List<T> res)
        {
            return res != null;
        }

        /// <summary>
        /// Returns false for a null list and for an empty list alike.
        /// </summary>
        public static bool HasItems<T>(this List<T> res)
        {
            return res != null && res.Count > 0;
        }
    }
}
