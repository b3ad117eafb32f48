/*
 * Keeps short-lived alarm locks in an ICache so that an alarm is worked on by one holder at a
 * time. Each locked alarm has a key from GerarChaveCache.ChaveTravaAlarmeVeiculo that expires
 * after ten minutes and stores either the alarm code or the connection id that took it. For locks
 * taken by a connection, a second entry per connection stores a dictionary from that connection id
 * to the alarm codes it holds, so those locks can be released together. Check-then-add steps share
 * one static lock object, and the members that do not deal with locks throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Comum.Entidades;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.Comum.Especificacao;
using Dominio.Geral.Contratos;
using Dominio.VeiculosGenerico.Contratos.Aplicacao;
using Dominio.VeiculosGenerico.Especificacao;
using Dominio.VeiculosGenerico.Especificacao.Consultas;
using Dominio.VeiculosGenerico.Vo;
using InfraEstrutura;
using InfraEstrutura.Geral;
using RegistroAlarme = Dominio.VeiculosGenerico.Vo.RegistroAlarme;
using GerarChaveCache = Dominio.VeiculosGenerico.Especificacao.GerarChaveCache;

namespace Dominio.VeiculosGenerico.Servicos.Aplicacao
{
    public class VeiculosGenericoComandoServicoCache : IVeiculosGenericoComandoServico
    {
        private readonly ICache _cache;
        /// <summary>
        /// Static, so every instance in one process waits on the same object; it does not
        /// coordinate processes that share the cache.
        /// </summary>
        private static readonly object _travaAlarme = new object();

        public VeiculosGenericoComandoServicoCache(ICache cache) 
        {
            _cache = cache;
        }

        public bool ManterFiltroUsuarioVeiculo(string Veiculos, string tiposAlarmesTelemetria, string Dispositivos,
            string Operacoes, DateTime dataHora, int qtdDiasAnteriores, string statusAlarme, string operacoesCores,
            int zoomMarkers, int qtdMarkers, string zoomClicar, int QtdDeslize, int CodigoUsuario)
        {
            throw new NotSupportedException();
        }
        
        public bool TratarAlarmeVeiculo(List<int> codigosAlarmes, string status, int? codigoJustificativa, string observacao, int codigoUsuario)
        {
            throw new NotSupportedException();
        }

        public bool EditarAlarmeVeiculo(List<int> codigosAlarmes, string status, int? codigoJustificativa,
                    string observacao, int codigoUsuario)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns true when the lock is taken and false when anyone already holds it: the first
        /// call for alarm 5 stores 5 and returns true, and a second call within ten minutes returns
        /// false.
        /// </summary>
        public bool TravarAlarmeVeiculo(int codigoAlarme)
        {
            var chave = GerarChaveCache.ChaveTravaAlarmeVeiculo(codigoAlarme);
            // The check and the add run under one lock, so two callers in this process cannot
            // both take the same lock.
            lock (_travaAlarme)
            {
                if (!_cache.Validar(chave))
                {
                    // The stored value is the alarm code, not a connection id, so
                    // RemoverTravaAlarmeVeiculoUsuario(connectionId) never matches and releases a
                    // lock taken here.
                    _cache.AdicionarComExpiracao(chave, codigoAlarme, DateTimeOffset.Now.AddMinutes(10));
                    return true;
                }
                return false;
            }
        }

        public bool RemoverTravaAlarmeVeiculo(int codigoAlarme)
        {
            // Removes the lock whoever holds it and always returns true.
            var chave = GerarChaveCache.ChaveTravaAlarmeVeiculo(codigoAlarme);
            _cache.RemoverCache(chave);
            return true;
        }

        /// <summary>
        /// Returns true only if every listed alarm was taken; held alarms are skipped and make the
        /// result false while the others are still locked, so for [1, 2] with 2 already held, 1 is
        /// locked and false is returned; a null or empty list returns true without touching the
        /// cache.
        /// </summary>
        public bool TravarAlarmeVeiculoUsuario(string connectionId, List<int> codigosAlarmes)
        {
            var retorno = true;
            if (codigosAlarmes != null && codigosAlarmes.Count > 0)
            {
                // Checks and adds run under the same lock as TravarAlarmeVeiculo, so two callers
                // in this process cannot both take the same alarm.
                lock (_travaAlarme)
                foreach (var codigo in codigosAlarmes)
                {
                    var chave = GerarChaveCache.ChaveTravaAlarmeVeiculo(codigo);
                    if (!_cache.Validar(chave))
                    {
                        #region Salvar os codigos travados para a connectionId

                        // The connection's entry is a dictionary keyed by the same connectionId,
                        // so in practice it has just that one key.
                        var chaveConnectionId = GerarChaveCache.ChaveTravaAlarmeVeiculoConnectionID(connectionId);

                        if (_cache.Validar(chaveConnectionId))
                        {
                            var dictionary = _cache.Carregar<Dictionary<string, List<int>>>(chaveConnectionId);
                            if (dictionary != null && dictionary.Count > 0)
                            {
                                if (dictionary[connectionId] != null && dictionary[connectionId].Count > 0)
                                {
                                    if (!dictionary[connectionId].Contains(codigo))
                                    {
                                        // The changed dictionary is written back by removing and
                                        // re-adding the cache entry, so the new code is stored in
                                        // the cache.
                                        dictionary[connectionId].Add(codigo);
                                        _cache.RemoverCache(chaveConnectionId);
                                        _cache.Adicionar(chaveConnectionId, dictionary);
                                    }
                                }                                
                            }
                            else
                            {
                                // An existing but empty dictionary is replaced by a new one
                                // holding just this code.
                                var dictionaryNew = new Dictionary<string, List<int>>();
                                var gruCodigosAlarmes = new List<int>();
                                gruCodigosAlarmes.Add(codigo);
                                dictionaryNew.Add(connectionId, gruCodigosAlarmes);
                                _cache.Adicionar(chaveConnectionId, dictionaryNew);
                            }
                        }
                        else
                        {
                            // The connection's first lock creates its entry.
                            var dictionaryNew = new Dictionary<string, List<int>>();
                            var gruCodigosAlarmes = new List<int>();
                            gruCodigosAlarmes.Add(codigo);
                            dictionaryNew.Add(connectionId, gruCodigosAlarmes);
                            _cache.Adicionar(chaveConnectionId, dictionaryNew);
                        }

                        #endregion                        

                        // The lock key stores the connection id, so release by connection can tell
                        // its own locks from those of another holder.
                        _cache.AdicionarComExpiracao(chave, connectionId, DateTimeOffset.Now.AddMinutes(10));
                    }
                    else {
                        // The loop goes on, so later alarms in the list can still be locked.
                        retorno = false;
                    }
                }
            }

            return retorno;
        }

        /// <summary>
        /// Releases every lock that one connection still holds, for example on disconnect, then
        /// drops the connection entry. It always returns true.
        /// </summary>
        public bool RemoverTravaAlarmeVeiculoUsuario(string connectionId) {
            var chave = GerarChaveCache.ChaveTravaAlarmeVeiculoConnectionID(connectionId);

            if (_cache.Validar(chave))
            {
                // Remover todos
                var dictionary = _cache.Carregar<Dictionary<string, List<int>>>(chave);
                if (dictionary.Count > 0)
                {
                    foreach (var codigo in dictionary[connectionId]) 
                    {
                        var chaveTrava = GerarChaveCache.ChaveTravaAlarmeVeiculo(codigo);
                        // Only locks whose stored value equals this connection id are removed; a
                        // lock since taken by another connection, or by TravarAlarmeVeiculo,
                        // stays.
                        if (connectionId.Equals(_cache.Carregar<object>(chaveTrava)))
                            _cache.RemoverCache(chaveTrava);
                    }
                }
                // The connection entry is removed even when it listed no codes.
                _cache.RemoverCache(chave);
            }
            return true;
        }

        /// <summary>
        /// Updates the connection's list first, then deletes the lock key of each listed code; it
        /// always returns true.
        /// </summary>
        public bool RemoverTravaAlarmeVeiculoUsuario(string connectionId, List<int> codigosAlarmes)
        {
            var chave = GerarChaveCache.ChaveTravaAlarmeVeiculoConnectionID(connectionId);

            if (_cache.Validar(chave))
            {
                var dictionary = _cache.Carregar<Dictionary<string, List<int>>>(chave);
                if (dictionary != null && dictionary.Count > 0)
                {
                    foreach (var codigo in codigosAlarmes){
                        if (dictionary[connectionId].Contains(codigo))
                        {
                            // Each removal rewrites the whole dictionary; with list [3, 4] and
                            // removing [3, 4], [4] is stored after 3, and after 4 the list is
                            // empty, so the entry is dropped and the loop stops.
                            dictionary[connectionId].Remove(codigo);
                            if (dictionary[connectionId].Count > 0)
                            {
                                _cache.RemoverCache(chave);
                                _cache.Adicionar(chave, dictionary);
                            }
                            else
                            {
                                _cache.RemoverCache(chave);
                                break;
                            }
                        }                        
                    }
                }
            }

            // This loop runs even when the connection has no entry, and it removes each lock
            // without checking who holds it.
            foreach (var codigo in codigosAlarmes)
            {
                var chaveTrava = GerarChaveCache.ChaveTravaAlarmeVeiculo(codigo);
                _cache.RemoverCache(chaveTrava);
            }
            
            return true;
        }

        public void LogarNotificacaoAlarme(int codigoVeiculo, int codigoAlarmeEvento, int codigoUsuario, 
                                           DateTime dataHora)
        {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// The ICache given to the constructor is not disposed here.
        /// </summary>
        public void Dispose()
        {
            
        }

        public void AtualizaFiltroUsuarioVeiculo(FiltroUsuarioVeiculo filtro)
        {
            throw new NotSupportedException();
        }
        public bool SetarComandoTempoReal(int codigoVeiculo, bool acao)
        {
            // Real-time commands are sent only by VeiculosGenericoComandoServico, not by this
            // helper.
            throw new NotSupportedException();
        }
    }
}
