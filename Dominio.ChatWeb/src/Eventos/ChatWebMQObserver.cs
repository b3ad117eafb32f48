/*
 * Keeps one process-wide list of ConsumidorChatWeb objects, each tied to a SignalR connection id.
 * Adding and removing go through a lock, and removing also disposes the consumer so its queue
 * listeners stop. AtualizarGuid moves consumers from an old connection id to a new one after a
 * reconnect, unless a consumer of another user already uses the new id.
 */
using InfraEstrutura;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.ChatWeb.Eventos
{
    public class ChatWebMQObserver
    {
        private static ChatWebMQObserver _instance = null;
        List<ConsumidorChatWeb> _consumidores = null;
        object _lock = new object();

        public ChatWebMQObserver()
        {
            _consumidores = _consumidores ?? new List<Eventos.ConsumidorChatWeb>();
        }

        public static ChatWebMQObserver Instance()
        {
            _instance = _instance ?? new ChatWebMQObserver();
            return _instance;
        }

        public void AdicionarUsuario(ConsumidorChatWeb consumidor)
        {
            lock (_lock)
            {
                try
                {

                    _consumidores.Add(consumidor);

                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        public void RemoverUsuario(String connectionId)
        {
            lock (_lock)
            {
                // ToList takes a snapshot first, because removing items while the Where query is
                // still running over the same list would throw.
                foreach (var consumidor in _consumidores.Where(x => x.ConnectionId == connectionId).ToList())
                {
                    _consumidores.Remove(consumidor);
                    consumidor.Dispose();
                }
            }
        }

        public void AtualizarGuid(String connectionId, String newGuid)
        {
            try
            {
                List<ConsumidorChatWeb> consumidores = _consumidores.Where(x => x.ConnectionId == connectionId).ToList();
                List<int> usuariosConexao = consumidores.Select(x => x.codigoUsuario).Distinct().ToList();
                // Example: consumers for user 5 sit on "a", and the new id "b" already belongs to
                // a consumer of user 9; the method returns and nothing moves. If "b" belongs only
                // to user 5, both fields are updated.
                if (_consumidores.Any(x => x.ConnectionId == newGuid && !usuariosConexao.Contains(x.codigoUsuario)))
                    return;
                if (consumidores != null)
                {
                    consumidores.ForEach(x =>
                    {
                        x.usuarioSignal.ConnectionID = newGuid;
                        x.ConnectionId = newGuid;
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.Info("Erro ao remover painel", TipoInfoLogger.Geral);
                Logger.Error(ex);
            }
        }
    }
}
