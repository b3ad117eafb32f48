/*
 * Records which alarms are locked for handling and by which connection, keeping every lock in the
 * injected ICache rather than in this object. Locking checks each alarm key first and writes the
 * connection record before the alarm key. Unlocking either deletes alarm keys directly, or prunes
 * a connection's recorded list and deletes only the keys that still hold that connection id. All
 * keys come from GerarChaveCache.
 */
using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;
using Dominio.Setores.Especificacao;

namespace Dominio.Setores.Servicos.Aplicacao
{
    /// <summary>
    /// Keeps alarm locks in the shared cache with two kinds of entry: one key per locked alarm that
    /// holds the locking connection id and expires after 10 minutes, and one key per connection
    /// that holds a dictionary mapping that connection id to the alarms it locked.
    /// </summary>
    public sealed class SetoresComandoServicoCache : IDisposable
    {
        /// <summary>
        /// Not readonly because Dispose clears it; every lock and unlock method reads it.
        /// </summary>
        private ICache _cache;

        public SetoresComandoServicoCache(ICache cache)
        {
            _cache = cache;
        }

        #region Alarme (trava tratamento)

        /// <summary>
        /// Deletes the alarm's lock key whoever set it, and always returns true. Any connection
        /// record that lists this alarm is left unchanged.
        /// </summary>
        public bool RemoverTravaAlarme(int codigoAlarme)
        {
            string chaveTravaAlarme = GerarChaveCache.ChaveTravaAlarme(codigoAlarme);
            _cache.RemoverCache(chaveTravaAlarme);
            return true;
        }

        /// <summary>
        /// Releases every alarm recorded for the connection whose lock it still holds, then deletes
        /// the connection entry itself.
        /// </summary>
        public bool RemoverTravaAlarmesUsuario(string connectionId)
        {
            string chaveTravaAlarmeConnectionID = GerarChaveCache.ChaveTravaAlarmeConnectionID(connectionId);
            if (_cache.Validar(chaveTravaAlarmeConnectionID))
            {
                var alarmes = _cache.Carregar<Dictionary<string, List<int>>>(chaveTravaAlarmeConnectionID);
                // Reads only the list under this connectionId, the single key TravarAlarmeUsuario
                // writes into each record.
                if (alarmes.Count > 0)
                    RemoverTravaAlarme(alarmes[connectionId], connectionId);

                // The connection record is deleted even when its list was empty.
                _cache.RemoverCache(chaveTravaAlarmeConnectionID);
            }
            return true;
        }

        /// <summary>
        /// Deletes an alarm key only when its stored value equals connectionId. A lock taken over
        /// by another connection after expiry, or one set by TravarAlarme (which stores the alarm
        /// code), stays in place.
        /// </summary>
        private void RemoverTravaAlarme(List<int> alarmes, string connectionId)
        {
            foreach (var alarme in alarmes)
            {
                var chaveAlarme = GerarChaveCache.ChaveTravaAlarme(alarme);
                if (connectionId.Equals(_cache.Carregar<object>(chaveAlarme)))
                    _cache.RemoverCache(chaveAlarme);
            }
        }

        /// <summary>
        /// Prunes the connection record first, then deletes the lock key of every listed alarm,
        /// even ones held by other connections.
        /// </summary>
        public bool RemoverTravaAlarmesUsuario(string connectionId, List<int> codigosAlarmes)
        {
            string chaveTravaAlarmeConnectionID = GerarChaveCache.ChaveTravaAlarmeConnectionID(connectionId);
            if (_cache.Validar(chaveTravaAlarmeConnectionID))
            {
                var alarmes = _cache.Carregar<Dictionary<string, List<int>>>(chaveTravaAlarmeConnectionID);
                if (alarmes != null && alarmes.Count > 0)
                    RemoverTravaAlarmes(codigosAlarmes, alarmes, connectionId, chaveTravaAlarmeConnectionID);
            }

            foreach (var codigoAlarme in codigosAlarmes)
            {
                var chaveTravaAlarme = GerarChaveCache.ChaveTravaAlarme(codigoAlarme);
                _cache.RemoverCache(chaveTravaAlarme);
            }
            return true;
        }

        /// <summary>
        /// Example: with record {c: [1,2,3]} and codes [2,3], the record is rewritten as [1,3],
        /// then as [1]. With codes [1,2,3], the list empties at 3, the key is deleted and the loop
        /// stops. Codes not in the list are skipped.
        /// </summary>
        private void RemoverTravaAlarmes(List<int> codigosAlarmes, Dictionary<string, List<int>> alarmes, string connectionId, string chaveTravaAlarmeConnectionID)
        {
            foreach (var codigoAlarme in codigosAlarmes)
            {
                if (alarmes[connectionId].Contains(codigoAlarme))
                {
                    alarmes[connectionId].Remove(codigoAlarme);

                    if (alarmes[connectionId].Count > 0)
                        AtualizarCacheAlarme(chaveTravaAlarmeConnectionID, alarmes);
                    else
                    {
                        _cache.RemoverCache(chaveTravaAlarmeConnectionID);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the edited dictionary back under the same key by deleting the key and adding it
        /// again.
        /// </summary>
        private void AtualizarCacheAlarme(string chaveTravaAlarmeConnectionID, Dictionary<string, List<int>> alarmes)
        {
            _cache.RemoverCache(chaveTravaAlarmeConnectionID);
            _cache.Adicionar(chaveTravaAlarmeConnectionID, alarmes);
        }

        /// <summary>
        /// Stores the alarm code as the value with a 10-minute expiry and records nothing per
        /// connection. If the key already exists, it returns false and changes nothing.
        /// </summary>
        public bool TravarAlarme(int codigoAlarme)
        {
            string chaveTravaAlarme = GerarChaveCache.ChaveTravaAlarme(codigoAlarme);
            if (!_cache.Validar(chaveTravaAlarme))
            {
                _cache.AdicionarComExpiracao(chaveTravaAlarme, codigoAlarme, DateTimeOffset.Now.AddMinutes(10));
                return true;
            }
            return false;    
        }

        /// <summary>
        /// Locks each free alarm and skips taken ones. For [1,2,3] with 2 already locked, 1 and 3
        /// get locked and the result is false. A null or empty list returns true.
        /// </summary>
        public bool TravarAlarmesUsuario(string connectionId, List<int> codigosAlarmes)
        {
            var retorno = true;

            if (codigosAlarmes != null && codigosAlarmes.Count > 0)
            {
                foreach (var codigoAlarme in codigosAlarmes)
                {
                    string chaveTravaAlarme = GerarChaveCache.ChaveTravaAlarme(codigoAlarme);
                    if (!_cache.Validar(chaveTravaAlarme))
                        TravarAlarmeUsuario(codigoAlarme, connectionId, chaveTravaAlarme);
                    else
                        retorno = false;
                }
            }
            return retorno;
        }

        /// <summary>
        /// Stores the connectionId as the alarm key's value so the owner check in
        /// RemoverTravaAlarme can match it.
        /// </summary>
        private void TravarAlarmeUsuario(int codigoAlarme, string connectionId, string chaveTravaAlarme)
        {
            var chaveTravaAlarmeConnectionID = GerarChaveCache.ChaveTravaAlarmeConnectionID(connectionId);

            if (_cache.Validar(chaveTravaAlarmeConnectionID))
            {
                AtualizarCacheTravaAlarme(chaveTravaAlarmeConnectionID, connectionId, codigoAlarme);
            }
            else
            {
                var dicKeyAlarmes = new Dictionary<string, List<int>>();
                var listaAlarmesEmAlteracao = new List<int>() { codigoAlarme };
                dicKeyAlarmes.Add(connectionId, listaAlarmesEmAlteracao);
                _cache.Adicionar(chaveTravaAlarmeConnectionID, dicKeyAlarmes);
            }
            _cache.AdicionarComExpiracao(chaveTravaAlarme, connectionId, DateTimeOffset.Now.AddMinutes(10));
        }

        /// <summary>
        /// Adds the alarm only when the connection's list is non-empty and lacks the code, then
        /// rewrites the record; a duplicate causes no write. A null or empty dictionary is replaced
        /// by a new one holding just this alarm.
        /// </summary>
        private void AtualizarCacheTravaAlarme(string chaveTravaAlarmeConnectionID, string connectionId, int codigoAlarme)
        {
            var dicKeyAlarmes = _cache.Carregar<Dictionary<string, List<int>>>(chaveTravaAlarmeConnectionID);
            if (dicKeyAlarmes != null && dicKeyAlarmes.Count > 0)
            {
                if (dicKeyAlarmes[connectionId] != null && dicKeyAlarmes[connectionId].Count > 0)
                {
                    if (!dicKeyAlarmes[connectionId].Contains(codigoAlarme))
                    {
                        dicKeyAlarmes[connectionId].Add(codigoAlarme);
                        _cache.RemoverCache(chaveTravaAlarmeConnectionID);
                        _cache.Adicionar(chaveTravaAlarmeConnectionID, dicKeyAlarmes);
                    }
                }
            }
            else
            {
                var novoDicKeyAlarmes = new Dictionary<string, List<int>>();
                var listaAlarmesEmAlteracao = new List<int>() { codigoAlarme };
                novoDicKeyAlarmes.Add(connectionId, listaAlarmesEmAlteracao);
                _cache.Adicionar(chaveTravaAlarmeConnectionID, novoDicKeyAlarmes);
            }
        }

        #endregion

        /// <summary>
        /// Only drops the reference; the ICache object itself is not disposed.
        /// </summary>
        public void Dispose()
        {
            if (_cache != null)
                _cache = null;
        }
    }
}
