/*
 * Holds vehicle-alarm locks as entries in a shared ICache. Each locked alarm has its own key that
 * expires after 10 minutes. The key's value is the alarm code or the owning connection id,
 * depending on the method that set it. A separate key per connection stores a dictionary from that
 * connection id to the alarm codes it locked, so its locks can be released together. The
 * check-then-add in both lock methods runs under one static sync object, while the release methods
 * run without it and always return true.
 */
using Dominio.Comum.Especificacao;
using System;
using System.Collections.Generic;
using InfraEstrutura.Geral;
using System.Linq;

namespace Dominio.Veiculos.Servicos.Aplicacao {
    
    public class VeiculosComandoServicoCache : IDisposable {

        private readonly ICache _cache;

        /// <summary>
        /// Static, so every instance waits on the same object, whichever ICache it wraps.
        /// </summary>
        private static readonly object _sync = new object();

        public VeiculosComandoServicoCache(ICache cache) {
            _cache = cache;
        }

        /// <summary>
        /// Returns false when the alarm already has a lock entry; check and add run under the same
        /// sync object, so only one caller can pass the check.
        /// </summary>
        public bool TravarAlarmeVeiculo(int codigoAlarme) {
            var chave = GerarChaveCache.ChaveTravaAlarmeVeiculo(codigoAlarme);
            lock (_sync) {
                if (!_cache.Validar(chave))
                {
                    // The value stored is the alarm code, not a connection id, so release by
                    // connection never matches this entry; only RemoverTravaAlarmeVeiculo or the
                    // 10-minute expiry clears it.
                    _cache.AdicionarComExpiracao(chave, codigoAlarme, DateTimeOffset.Now.AddMinutes(10));
                    return true;
                }
                return false;
            }
        }

        public bool RemoverTravaAlarmeVeiculo(int codigoAlarme) {
            var chave = GerarChaveCache.ChaveTravaAlarmeVeiculo(codigoAlarme);
            // Deletes the key whoever holds it, and reports true even if no lock existed.
            _cache.RemoverCache(chave);
            return true;
        }

        /// <summary>
        /// Locks each free alarm for the connection and returns false if any alarm was already
        /// locked, yet still locks the free ones. Example: for [5, 7] with 5 held elsewhere, 7 gets
        /// locked and the result is false. A null or empty list returns true and leaves the cache
        /// untouched.
        /// </summary>
        public bool TravarAlarmeVeiculoUsuario(string connectionId, List<int> codigosAlarmes) {
            bool retorno = true;
            if (codigosAlarmes != null && codigosAlarmes.Count > 0)
            {
                // The lock covers the whole loop, so no other lock call can interleave with the
                // batch.
                lock (_sync)
                foreach (var codigoAlarme in codigosAlarmes)
                {
                    string chave = GerarChaveCache.ChaveTravaAlarmeVeiculo(codigoAlarme);
                    if (!_cache.Validar(chave)) {
                        string chaveConnectionID = GerarChaveCache.ChaveTravaAlarmeVeiculoConnectionID(connectionId);
                        if (_cache.Validar(chaveConnectionID))
                        {
                            // The connection entry is read, changed and then written back by
                            // remove-then-add, so a changed dictionary only reaches the cache
                            // through that write-back.
                            var carChaveConnectionID = _cache.Carregar<Dictionary<string, List<int>>>(chaveConnectionID);
                            if(carChaveConnectionID != null && carChaveConnectionID.Count > 0)
                            {
                                if (carChaveConnectionID[connectionId] != null && carChaveConnectionID[connectionId].Count > 0)
                                {
                                    if (!carChaveConnectionID[connectionId].Contains(codigoAlarme))
                                    {
                                        carChaveConnectionID[connectionId].Add(codigoAlarme);
                                        _cache.RemoverCache(chaveConnectionID);
                                        // Written with Adicionar, without an expiry, so the
                                        // connection entry stays until a release method deletes
                                        // it.
                                        _cache.Adicionar(chaveConnectionID, carChaveConnectionID);
                                    }
                                }
                            } else
                            {
                                // A stored dictionary that is null or empty is replaced by a new
                                // one holding just this alarm.
                                Dictionary<string, List<int>> codigosTrava = new Dictionary<string, List<int>>();
                                List<int> ret = new List<int>();
                                ret.Add(codigoAlarme);
                                codigosTrava.Add(connectionId, ret);
                                _cache.Adicionar(chaveConnectionID, codigosTrava);
                            }

                        }
                        else
                        {
                            Dictionary<string, List<int>> codigosTrava = new Dictionary<string, List<int>>();
                            List<int> ret  = new List<int>();
                            ret.Add(codigoAlarme);
                            codigosTrava.Add(connectionId, ret);
                            _cache.Adicionar(chaveConnectionID, codigosTrava);
                        }
                        // Stores the connection id as the value, which release by connection
                        // compares against before deleting.
                        _cache.AdicionarComExpiracao(chave, connectionId, DateTimeOffset.Now.AddMinutes(10));
                    } else
                    {
                        // A key that already exists counts as taken even when this same connection
                        // holds it.
                        retorno = false;
                    }
                }
            }

            return retorno;
        }

        /// <summary>
        /// Releases every alarm recorded for the connection whose lock it still holds, then the
        /// connection entry itself; always returns true.
        /// </summary>
        public bool RemoverTravaAlarmeVeiculoUsuario(string connectionId) {
            string chaveConnectionID = GerarChaveCache.ChaveTravaAlarmeVeiculoConnectionID(connectionId);
            if (_cache.Validar(chaveConnectionID))
            {
                var carChaveConnectionID = _cache.Carregar<Dictionary<string, List<int>>>(chaveConnectionID);
                if (carChaveConnectionID.Count > 0)
                {
                    foreach (var codigoAlarme in carChaveConnectionID[connectionId])
                    {
                        string chave = GerarChaveCache.ChaveTravaAlarmeVeiculo(codigoAlarme);
                        // Equals is false when the key is missing or holds another value. A lock
                        // that expired and was taken by another connection, or one set by
                        // TravarAlarmeVeiculo, is left alone.
                        if (connectionId.Equals(_cache.Carregar<object>(chave)))
                            _cache.RemoverCache(chave);
                    }
                }
                // The connection entry is deleted even when its dictionary was empty.
                _cache.RemoverCache(chaveConnectionID);
            }
            return true;
        }

        /// <summary>
        /// Removes the given codes from the connection's list and then deletes their lock keys.
        /// Example: list [3, 4] and codes [3, 4]: after 3 the list [4] is written back; after 4 the
        /// list is empty, the entry is deleted and the scan stops.
        /// </summary>
        public bool RemoverTravaAlarmeVeiculoUsuario(string connectionId, List<int> codigosAlarmes) {
            string chaveConnectionID = GerarChaveCache.ChaveTravaAlarmeVeiculoConnectionID(connectionId);
            if (_cache.Validar(chaveConnectionID))
            {
                var carChaveConnectionID = _cache.Carregar<Dictionary<string, List<int>>>(chaveConnectionID);
                if (carChaveConnectionID != null && carChaveConnectionID.Count > 0)
                {
                    foreach (var codigoAlarme in codigosAlarmes)
                    {
                        if (carChaveConnectionID[connectionId].Contains(codigoAlarme))
                        {
                            carChaveConnectionID[connectionId].Remove(codigoAlarme);
                            if (carChaveConnectionID[connectionId].Count > 0)
                            {
                                _cache.RemoverCache(chaveConnectionID);
                                _cache.Adicionar(chaveConnectionID, carChaveConnectionID);
                            }
                            else
                            {
                                _cache.RemoverCache(chaveConnectionID);
                                break;
                            }
                        }                       
                    }
                }
            }
            // Runs whether or not the connection entry existed, and deletes each given alarm's key
            // without checking which connection owns it.
            foreach (var codigoAlarme in codigosAlarmes)
            {
                string chave = GerarChaveCache.ChaveTravaAlarmeVeiculo(codigoAlarme);
                _cache.RemoverCache(chave);
            }

            return true;
        }

        /// <summary>
        /// No cleanup is needed: the class does not own the cache it was given.
        /// </summary>
        public void Dispose() {}
    }
}
