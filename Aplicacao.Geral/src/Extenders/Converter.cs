/*
 * Copies properties from an object into a new instance of T through MappingCache. A property is
 * copied when its name matches ignoring case, the types are equal, the source can be read and the
 * target can be written.
 */
using System;
using System.Collections.Generic;
using DataAcces.Mapping.Cache;

namespace Aplicacao.Geral.Extenders
{
    public static class Converter
    {
        [Obsolete("MapTo está depreciado,  NÃO UTILIZE!!!!!!!!!!!!!.", false)]
        public static T MapTo<T>(this object entrada) where T:class
        {
            var SourceType = typeof(T);
            var DestType = entrada.GetType();
            object objDest;
            // The input's runtime type is passed first and T second, so values go from entrada
            // into a new T made by its parameterless constructor. A null entrada throws at
            // GetType.
            MappingCache.Get(DestType, SourceType).Build(entrada, out objDest);
            return (objDest as T);
        }
        [Obsolete("MapTo está depreciado,  NÃO UTILIZE!!!!!!!!!!!!!.", false)]
        public static IEnumerable<T> MapTo<T>(this IEnumerable<object> entrada) where T : class
        {
            var result = new List<T>();
            // Maps each element in order and returns a list that is already filled, not a deferred
            // sequence.
            foreach (var value in entrada)
            {
                result.Add(MapTo<T>(value));
            }
            return result;
        }
    }
}
