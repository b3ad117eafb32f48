/*
 * Builds equality comparers from a key-selector delegate, uses one to remove duplicates from a
 * sequence by key, and lists property-level differences between two objects. DistinctBy passes a
 * comparer from By to LINQ Distinct, so two items count as equal when their selected keys are
 * equal under object.Equals. GetDifferences reads the public properties of the compile-time type T
 * in parallel and gathers mismatches under a lock.
 */
namespace InfraEstrutura
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    public static class Compare
    {
        private class DelegateComparer<T, TIdentity> : IEqualityComparer<T>
        {
            private readonly Func<T, TIdentity> identitySelector;

            public DelegateComparer(Func<T, TIdentity> identitySelector)
            {
                this.identitySelector = identitySelector;
            }

            public bool Equals(T x, T y)
            {
                return object.Equals(this.identitySelector.Invoke(x), this.identitySelector.Invoke(y));
            }

            public int GetHashCode(T obj)
            {
                TIdentity identity = this.identitySelector.Invoke(obj);
                // A null key hashes to 0, and object.Equals treats two null keys as equal, so such
                // items count as duplicates.
                return identity == null ? 0 : identity.GetHashCode();
            }
        }

        public static IEnumerable<T> DistinctBy<T, TIdentity>(this IEnumerable<T> source, Func<T, TIdentity> identitySelector)
        {
            return source.Distinct<T>(By<T, TIdentity>(identitySelector));
        }

        public static IEqualityComparer<TSource> By<TSource, TIdentity>(Func<TSource, TIdentity> identitySelector)
        {
            return new DelegateComparer<TSource, TIdentity>(identitySelector);
        }

        public static IEnumerable<InfraEstrutura.ObjetoValor.PropertyDifference> GetDifferences<T>(T oldObject, T actualObject)
        {
            List<InfraEstrutura.ObjetoValor.PropertyDifference> result = new List<InfraEstrutura.ObjetoValor.PropertyDifference>();
            Type[] allowedNonPrimitiveTypes = new Type[] { typeof(string), typeof(DateTime) };
            // Matching the open generic definition admits any Nullable property such as int?,
            // while other generic properties are skipped.
            Type[] allowedGenericTypes = new Type[] { typeof(Nullable<>) };
            (from x in typeof(T).GetProperties()
                where x.PropertyType.IsPrimitive || allowedNonPrimitiveTypes.Contains<Type>(x.PropertyType) || (x.PropertyType.IsGenericType && allowedGenericTypes.Contains<Type>(x.PropertyType.GetGenericTypeDefinition()))
                select x).ToArray<PropertyInfo>().AsParallel<PropertyInfo>().ForAll(delegate (PropertyInfo x) {
                    object objA = x.GetValue(oldObject, null);
                    object objB = x.GetValue(actualObject, null);
                    // With a non-null old value, its Equals decides; otherwise a difference exists
                    // only when the new value is non-null, e.g. null then 5.
                    if ((objA != null) ? !objA.Equals(objB) : (objA == null != (objB == null)))
                    {
                        // ForAll runs the delegate on several threads at once, so each Add is
                        // serialized on the shared list.
                        lock (result)
                        {
                            // A null value is recorded as the string "Nulo".
                            result.Add(new InfraEstrutura.ObjetoValor.PropertyDifference { ActualValue = objB ?? "Nulo", OldValue = objA ?? "Nulo", PropertyName = x.Name });
                        }
                    }
                });
            // Entries appear in the order threads finished, which can vary between calls.
            return result;
        }
    }
}
