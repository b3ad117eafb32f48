using System;
using System.Collections.Generic;

namespace Dalnolia.Core.Persistence.Redis
{
    /// <summary>
    /// Redis Crud
    /// </summary>
    public interface IPersistenceRedis : IDisposable
    {
        #region String

        #region Set
        /// <summary>
        /// Add the specified setId and pairs.
        /// </summary>
        /// <returns>The add.</returns>
        /// <param name="setId">Set identifier.</param>
        /// <param name="pairs">Pairs.</param>
        long Add(string setId, List<KeyValuePair<string, DateTime>> pairs);
        /// <summary>
        /// Add the specified setId, score and value.
        /// </summary>
        /// <returns>The add.</returns>
        /// <param name="setId">Set identifier.</param>
        /// <param name="score">Score.</param>
        /// <param name="value">Value.</param>
        long Add(string setId, DateTime score,string value);
        #endregion Set

        #region Range
        /// <summary>
        /// Range the specified setId, min and max.
        /// </summary>
        /// <returns>The range.</returns>
        /// <param name="setId">Set identifier.</param>
        /// <param name="min">Minimum.</param>
        /// <param name="max">Max.</param>
        List<string> Range(string setId, int min, int max);
        /// <summary>
        /// Ranges the by score.
        /// </summary>
        /// <returns>The by score.</returns>
        /// <param name="setId">Set identifier.</param>
        /// <param name="min">Minimum.</param>
        /// <param name="max">Max.</param>
        /// <param name="skip">Skip.</param>
        /// <param name="take">Take.</param>
        List<string> RangeByScore(string setId, DateTime min, DateTime max, int? skip = null, int? take = null);
        #endregion Range


        #endregion String

        #region Object

        #region Set

        /// <summary>
        /// Add the specified setId and pairs.
        /// </summary>
        /// <returns>The add.</returns>
        /// <param name="setId">Set identifier.</param>
        /// <param name="pairs">Pairs.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        long Add<T>(string setId, List<KeyValuePair<T, DateTime>> pairs)
            where T : class;

        /// <summary>
        /// Add the specified setId, score and value.
        /// </summary>
        /// <param name="setId">Set identifier.</param>
        /// <param name="score">Score.</param>
        /// <param name="value">Value.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        long Add<T>(string setId, DateTime score, T value)
            where T : class;
        #endregion Set
        #region Range
        /// <summary>
        /// Range the specified setId, min and max.
        /// </summary>
        /// <param name="setId">Set identifier.</param>
        /// <param name="min">Minimum.</param>
        /// <param name="max">Max.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        List<T> Range<T>(string setId, int min, int max)
            where T : class;

        /// <summary>
        /// Ranges the by score.
        /// </summary>
        /// <param name="setId">Set identifier.</param>
        /// <param name="min">Minimum.</param>
        /// <param name="max">Max.</param>
        /// <param name="skip">Skip.</param>
        /// <param name="take">Take.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        List<T> RangeByScore<T>(string setId, DateTime min, DateTime max, int? skip = null, int? take = null)
            where T : class;
        #endregion Range

        #endregion Object

        //Hash    

        #region HashAdd      
        /// <summary>
        /// Hashes the add.
        /// </summary>
        /// <returns>The add.</returns>
        /// <param name="setId">Set identifier.</param>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        long HashAdd(string setId, string key, string value);

        /// <summary>
        /// Hashes the add.
        /// </summary>
        /// <returns>The add.</returns>
        /// <param name="setId">Set identifier.</param>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        long HashAdd<T>(string setId, string key, T value)
            where T : class;
        #endregion HashAdd

        #region HashGet   
        /// <summary>
        /// Hashs the get.
        /// </summary>
        /// <returns>The get.</returns>
        /// <param name="setId">Set identifier.</param>
        /// <param name="key">Key.</param>
        string HashGet(string setId, string key);

        /// <summary>
        /// Hashs the get.
        /// </summary>
        /// <returns>The get.</returns>
        /// <param name="setId">Set identifier.</param>
        /// <param name="key">Key.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        T HashGet<T>(string setId, string key)
          where T : class;
        #endregion HashGet


        #region HashDel 
        /// <summary>
        /// Hashs the DEL.
        /// </summary>
        /// <returns>The DEL.</returns>
        /// <param name="setId">Set identifier.</param>
        /// <param name="key">Key.</param>
        long HashDel(string setId, string key);

        /// <summary>
        /// Hashs the get ally.
        /// </summary>
        /// <returns>The get ally.</returns>
        /// <param name="setId">Set identifier.</param>
        /// <param name="keys">Keys.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        List<T> HashGetAlly<T>(string setId, List<string> keys)
          where T : class;
        #endregion HashDel 
    }
}
