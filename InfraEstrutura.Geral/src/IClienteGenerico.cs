/*
 * Disposable client that calls a named action with string parameters and maps the reply to a typed
 * object, a list or a string. It also covers filtered queries, update by int id, create and delete
 * by id.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace InfraEstrutura.Geral
{
    public interface IClienteGenerico : IDisposable
    {
        T GetObject<T>(string action, Dictionary<string, string> parameters);

        string GetObject<T>(string action, T objeto, Dictionary<string, string> parameters = null);

        string GetString(string action, Dictionary<string, string> parameters);

        IEnumerable<T> GetListaObjeto<T>(string action, Dictionary<string, string> parameters);

        /// <summary>
        /// skip and take are nullable, so either can be left out; orderByExpression and ascending
        /// default to null when no order is needed.
        /// </summary>
        IEnumerable<T> GetQuery<T>(string action, Expression<Func<T, bool>> predicate, int? skip, int? take,
                                                Expression<Func<T, object>> orderByExpression = null, bool? ascending = null);

        IEnumerable<T> GetQuery<T>(string action, Expression<Func<T, bool>> predicate, Expression<Func<T, object>> orderByExpression = null, bool? ascending = null);

        T PutObject<T>(string action, int id, T obj);

        T PostObject<T>(string action, T obj);

        /// <summary>
        /// T is the result type and K the type of the posted object, so the two may differ.
        /// </summary>
        T PostObject<T, K>(string action, K obj);

        T DeleteObject<T>(string action, int id);


    }
}
