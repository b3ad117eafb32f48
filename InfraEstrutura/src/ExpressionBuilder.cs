using System;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;
using System.Collections.Generic;
using InfraEstrutura.Filtro;

namespace InfraEstrutura
{
    public static class ExpressionBuilder
    {
        /// <summary>
        /// Builds one AND-combined predicate over properties of T, keyed by property name; names T
        /// lacks and reference-type properties other than string are skipped, so an unusable filter
        /// narrows nothing.
        /// </summary>
        public static Expression<Func<T, bool>> GenerateFilterPredicate<T>(IDictionary<string, List<object>> Source)
        {
            // Null or empty input returns null rather than an always-true lambda, so callers must
            // check before applying it.
            if (Source == null || Source.Count == 0)
                return null;

            List<Expression> filters = new List<Expression>();
            ParameterExpression e = Expression.Parameter(typeof(T), "x");
            foreach (var filtro in Source)
            {
                PropertyInfo p = typeof(T).GetProperty(filtro.Key);
                if (p == null)
                {
                    continue;
                }

                // extrai o valor para um tipo que possa ser avaliado (de int? para int por exemplo)
                Type extractedType = p.PropertyType;
                if (p.PropertyType.IsGenericType &&
                    p.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                    extractedType = p.PropertyType.GetGenericArguments().ElementAt(0);
                
                // Each value is converted to the underlying type of the property, so "5" for an
                // int? property becomes 5; a value that cannot be converted throws here.
                List<object> _values = filtro.Value.Select(x => Convert.ChangeType(x, extractedType)).ToList();    // converte os valores para o tipo esperado

                MemberExpression _p = Expression.Property(e, p.Name);

                // Exactly two values on a DateTime property form an inclusive range, with the
                // first as the lower bound and the second as the upper; any other count falls
                // through to equality or the list match.
                if (extractedType == typeof(DateTime) && _values.Count == 2)
                {
                    // especial para datas passando um intervalo
                    filters.Add(Expression.GreaterThanOrEqual(_p, Expression.Convert(Expression.Constant(_values[0]), p.PropertyType)));
                    // The constants are converted back to the declared property type so a
                    // DateTime? property compares against DateTime? rather than DateTime.
                    filters.Add(Expression.LessThanOrEqual(_p, Expression.Convert(Expression.Constant(_values[1]), p.PropertyType)));
                }
                else if ((extractedType.IsClass || extractedType.IsInterface) && extractedType != typeof(String) && extractedType != typeof(DateTime))
                {
                    // se o tipo da propriedade é uma classe qualquer mas diferente de string ou interface pula o filtro pois não tem como comparar objetos Equal
                    continue;
                }
                else if (_values.Count > 1)
                {
                    // compara com mais de 1 valor (igual ao in do SQL)
                    filters.Add(Expression.Call(Expression.Constant(_values), _values.GetType().GetMethod("Contains"), new Expression[] { Expression.Convert(_p, typeof(object)) }));
                }
                else
                {
                    // comparar apenas 1 valor (Equal)
                    filters.Add(Expression.Equal(_p, Expression.Convert(Expression.Constant(_values[0]), p.PropertyType)));
                }
            }

            // Every filter may have been skipped, and Aggregate on an empty list would throw, so
            // null is returned instead.
            if (filters.Count == 0)
                return null;

            // Filters are chained left to right with AndAlso, so every entry must hold.
            return Expression.Lambda<Func<T, bool>>(filters.Aggregate((e1, e2) => Expression.AndAlso(e1, e2)), e);
            
        }

        /// <summary>
        /// Same rules as the dictionary overload, but a single value can also be compared with
        /// &gt;= or &lt;= according to filtro.Tipo.
        /// </summary>
        public static Expression<Func<T, bool>> GenerateFilterPredicate<T>(List<ItemFiltro> Source)
        {
            if (Source == null || Source.Count == 0)
                return null;

            List<Expression> filters = new List<Expression>();
            ParameterExpression e = Expression.Parameter(typeof(T), "x");
            foreach (ItemFiltro filtro in Source)
            {
                PropertyInfo p = typeof(T).GetProperty(filtro.Nome);
                if (p == null)
                {
                    continue;
                }

                // extrai o valor para um tipo que possa ser avaliado (de int? para int por exemplo)
                Type extractedType = p.PropertyType;
                if (p.PropertyType.IsGenericType &&
                    p.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                    extractedType = p.PropertyType.GetGenericArguments().ElementAt(0);

                List<object> _values = filtro.Pesquisa.Select(x => Convert.ChangeType(x, extractedType)).ToList();    // converte os valores para o tipo esperado

                MemberExpression _p = Expression.Property(e, p.Name);

                if (extractedType == typeof(DateTime) && _values.Count == 2)
                {
                    // especial para datas passando um intervalo
                    filters.Add(Expression.GreaterThanOrEqual(_p, Expression.Convert(Expression.Constant(_values[0]), p.PropertyType)));
                    filters.Add(Expression.LessThanOrEqual(_p, Expression.Convert(Expression.Constant(_values[1]), p.PropertyType)));
                }
                else if ((extractedType.IsClass || extractedType.IsInterface) && extractedType != typeof(String) && extractedType != typeof(DateTime))
                {
                    // se o tipo da propriedade é uma classe qualquer mas diferente de string ou interface pula o filtro pois não tem como comparar objetos Equal
                    continue;
                }
                else if (_values.Count > 1)
                {
                    // compara com mais de 1 valor (igual ao in do SQL)
                    filters.Add(Expression.Call(Expression.Constant(_values), _values.GetType().GetMethod("Contains"), new Expression[] { Expression.Convert(_p, typeof(object)) }));
                }
                else
                {
                    // de acordo com o tipo do filtro, acrescenta a condição necessária
                    switch (filtro.Tipo)
                    {
                        case TipoFiltro.Igual:
                            filters.Add(Expression.Equal(_p, Expression.Convert(Expression.Constant(_values[0]), p.PropertyType)));
                            break;

                        // Maior is inclusive (>=), not strictly greater.
                        case TipoFiltro.Maior:
                            filters.Add(Expression.GreaterThanOrEqual(_p, Expression.Convert(Expression.Constant(_values[0]), p.PropertyType)));
                            break;

                        // Menor is inclusive (<=), not strictly less.
                        case TipoFiltro.Menor:
                            filters.Add(Expression.LessThanOrEqual(_p, Expression.Convert(Expression.Constant(_values[0]), p.PropertyType)));
                            break;

                        default:
                            // caso padrão é igual
                            filters.Add(Expression.Equal(_p, Expression.Convert(Expression.Constant(_values[0]), p.PropertyType)));
                            break;
                    }
                }
            }

            if (filters.Count == 0)
                return null;

            return Expression.Lambda<Func<T, bool>>(filters.Aggregate((e1, e2) => Expression.AndAlso(e1, e2)), e);

        }

        /// <summary>
        /// Seleciona conughnto o qual deve aplicar o where dentro do banco de da dos 
        /// </summary>
        public static Expression<Func<T, bool>> GenerateDBFilterPredicate<T>(List<ItemFiltro> Source)
        {
            if (Source == null || Source.Count == 0)
                return null;

            List<Expression> filters = new List<Expression>();
            ParameterExpression e = Expression.Parameter(typeof(T), "x");
            foreach (ItemFiltro filtro in Source)
            {
                PropertyInfo p = typeof(T).GetProperty(filtro.Nome);
                if (p == null)
                {
                    continue;
                }

                // extrai o valor para um tipo que possa ser avaliado (de int? para int por exemplo)
                Type extractedType = p.PropertyType;
                if (p.PropertyType.IsGenericType &&
                    p.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                    extractedType = p.PropertyType.GetGenericArguments().ElementAt(0);

                List<object> _values = filtro.Pesquisa.Select(x => Convert.ChangeType(x, extractedType)).ToList();    // converte os valores para o tipo esperado

                MemberExpression _p = Expression.Property(e, p.Name);

                if (extractedType == typeof(DateTime) && _values.Count == 2)
                {
                    // especial para datas passando um intervalo
                    filters.Add(Expression.GreaterThanOrEqual(_p, Expression.Convert(Expression.Constant(_values[0]), p.PropertyType)));
                    filters.Add(Expression.LessThanOrEqual(_p, Expression.Convert(Expression.Constant(_values[1]), p.PropertyType)));
                }
                else if ((extractedType.IsClass || extractedType.IsInterface) && extractedType != typeof(String) && extractedType != typeof(DateTime))
                {
                    // se o tipo da propriedade é uma classe qualquer mas diferente de string ou interface pula o filtro pois não tem como comparar objetos Equal
                    continue;
                }
                else if (_values.Count > 1)
                {

                    List<Expression> expressao = new List<Expression>();

                    for (int i = 0; i < _values.Count; i++)
                    {
                        if (i == 0)
                        {
                            // The type name check matches string only; a nullable type reports the
                            // name "Nullable`1" and takes the constant branch.
                            if (p.PropertyType.Name.Equals("String")) {
                                string value = Convert.ToString(_values[i]).ToIso8859();
                                // Capturing the value in a closure makes the body a field access
                                // on a captured object rather than a literal.
                                Expression<Func<string>> Lambda = () => value;
                                expressao.Add(Expression.Equal(_p, Lambda.Body));

                            } else
                                expressao.Add(Expression.Equal(_p, Expression.Convert(Expression.Constant(_values[i]), p.PropertyType)));
                        }
                        else
                        {
                            if (p.PropertyType.Name.Equals("String")) {
                                 string value = Convert.ToString(_values[i]).ToIso8859();
                                Expression<Func<string>> Lambda = () => value;
                                    // Each step combines the previous accumulated expression with
                                    // the next equality, so the last element holds all the
                                    // alternatives: for values a, b, c it becomes ((x==a | x==b) |
                                    // x==c).
                                    expressao.Add(Expression.Or(expressao[i - 1], Expression.Equal(_p, Lambda.Body)));
                                    
                            }else
                                expressao.Add(Expression.Or(expressao[i - 1], Expression.Equal(_p, Expression.Convert(Expression.Constant(_values[i]), p.PropertyType))));
                        }
                    }
                    // Only the last accumulated expression is added, because it already contains
                    // every earlier one.
                    filters.Add(expressao.LastOrDefault());
                }
                else
                {
                    // de acordo com o tipo do filtro, acrescenta a condição necessária
                    switch (filtro.Tipo)
                    {
                        case TipoFiltro.Igual:
                            if (p.PropertyType.Name.Equals("String")) {
                             string value = Convert.ToString(_values[0]).ToIso8859();
                            Expression<Func<string>> Lambda = () => value;
                                filters.Add(Expression.Equal(_p, Lambda.Body));
                            }
                            else
                                filters.Add(Expression.Equal(_p, Expression.Convert(Expression.Constant(_values[0]), p.PropertyType)));
                            break;

                        case TipoFiltro.Maior:
                            filters.Add(Expression.GreaterThanOrEqual(_p, Expression.Convert(Expression.Constant(_values[0]), p.PropertyType)));
                            break;

                        case TipoFiltro.Menor:
                            filters.Add(Expression.LessThanOrEqual(_p, Expression.Convert(Expression.Constant(_values[0]), p.PropertyType)));
                            break;

                        default:
                            // caso padrão é igual
                            if (p.PropertyType.Name.Equals("String")) {
                                string value = Convert.ToString(_values[0]).ToIso8859();
                                Expression<Func<string>> Lambda = () => value;
                                filters.Add(Expression.Equal(_p, Lambda.Body));
                            }
                            else
                                filters.Add(Expression.Equal(_p, Expression.Convert(Expression.Constant(_values[0]), p.PropertyType)));
                            break;
                    }
                }
            }

            if (filters.Count == 0)
                return null;

            return Expression.Lambda<Func<T, bool>>(filters.Aggregate((e1, e2) => Expression.AndAlso(e1, e2)), e);

        }

        /// <summary>
        /// Returns null when TSource has no such property; TKey must match the property type, or
        /// Lambda throws.
        /// </summary>
        public static Expression<Func<TSource, TKey>> GenerateSourceKeySelector<TSource,TKey>(string property)
        {
            PropertyInfo p = typeof(TSource).GetProperty(property);
            if (p == null)
            {
                return null;
            }

            ParameterExpression x = Expression.Parameter(typeof(TSource), "x");
            MemberExpression _p = Expression.Property(x, p);

            return Expression.Lambda<Func<TSource, TKey>>(_p, x);
        }

        /// <summary>
        /// Recebe uma tipo e uma string com nome da propriedade deste tipo.
        /// Retorna o tipo de veriável desta propriedade
        /// </summary>
        /// <typeparam name="T">A classe de referencia da propriedade</typeparam>
        /// <param name="property">Nome da propriedade da classe</param>
        public static Type GetPropertyType<T>(string property)
        {
            // Throws NullReferenceException if the property does not exist on T.
            return typeof(T).GetProperty(property).PropertyType;
        }

        /// <summary>
        /// Reached through reflection because the key type is only known at runtime; the result is
        /// an Expression&lt;Func&lt;T, TKey&gt;&gt; returned as an object.
        /// </summary>
        public static object GenerateKeySelector<T>(string property)
        {
            MethodInfo m = typeof(ExpressionBuilder).GetMethod("GenerateSourceKeySelector", BindingFlags.Static | BindingFlags.Public);
            m = m.MakeGenericMethod(typeof(T), GetPropertyType<T>(property));
            return m.Invoke(null, new object[] { property });
        }

    }
}
