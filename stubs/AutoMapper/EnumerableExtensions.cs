// Stands in for AutoMapper's old static API: the Each extension that its namespace brought along.
using System;
using System.Collections.Generic;

namespace AutoMapper
{
    public static class EnumerableExtensions
    {
        public static void Each<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }
    }
}
