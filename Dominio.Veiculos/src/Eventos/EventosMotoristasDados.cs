/*
 * Keeps one listener on a Firebird database that, whenever the remote event EVT_MOTORISTAS fires,
 * waits 10 seconds, loads all logged-in driver sessions and sends them through a publisher created
 * from the given RabbitMQ connection. Instance builds the object, and the constructor opens the
 * connection, registers the callback and queues the event name. The static instance field is
 * shared with the Disposed handler.
 */
using Dominio.Veiculos.Contratos.Dados;
using FirebirdSql.Data.FirebirdClient;
using InfraEstrutura;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using ActiveMQ = InfraEstrutura.ActiveMQ;

namespace Dominio.Veiculos.Eventos
{
    public class EventosMotoristasDados
    {
        private static EventosMotoristasDados instance;
        private readonly FbConnection conn;
        private readonly FbRemoteEvent events;
        /// <summary>
        /// Set only after every setup step succeeds, so Instance can tell a listening object from
        /// one whose constructor failed.
        /// </summary>
        private readonly bool ativo;

        private EventosMotoristasDados(Dalnolia.Infra.RabbitMQ.interfaces.IConnectionRabbitMQ connection, IVeiculosConsultaServicoDados servico)
        {
            try
            {
                    var exchangVeiculosTemp = connection.CreatePublish(ActiveMQ.TipoMQ.VEICULOS_TEMP.Descricao()); // CRIA A CONEXÃO
                    conn = new FbConnection(ConfigurationManager.ConnectionStrings["ServidorDadosContexto"].ConnectionString);
                    conn.Open();

                    string[] strEventNames = new List<string> { "EVT_MOTORISTAS" }.ToArray();

                    events = new FbRemoteEvent(conn.ConnectionString);
                    events.RemoteEventCounts += (object sender, FbRemoteEventCountsEventArgs e) =>
                    {
                        // Blocks the callback thread for 10 seconds before the sessions are
                        // queried and sent.
                        System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(10.0)).Wait();
                        var sessoesAtivas = servico.CarregarTodasSessoesLogadasMotorista();
                        exchangVeiculosTemp.SendMessage(sessoesAtivas);
                    };
                    events.Open();
                    // Events only reach RemoteEventCounts after their names are queued, and this
                    // happens after Open.
                    events.QueueEvents(strEventNames);

                    // On dispose, listening stops, and a new object is built only if no instance
                    // is stored.
                    conn.Disposed += (object sender, EventArgs e) =>
                    {
                        events.CancelEvents();
                        conn.Close();
                        instance = instance ?? new EventosMotoristasDados(connection, servico);
                    };
                    ativo = true;
                
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Releases a partly opened connection, and ativo stays false.
                conn?.Dispose();
            }
        }

        public static EventosMotoristasDados Instance(Dalnolia.Infra.RabbitMQ.interfaces.IConnectionRabbitMQ connection, IVeiculosConsultaServicoDados servico)
        {
            // Arguments are used only until a listening instance is stored. The constructor logs
            // failures, and an instance that is not listening is replaced, so the next call tries again.
            if (instance == null || !instance.ativo)
                instance = new EventosMotoristasDados(connection,servico);
            return instance;
        }
    }
}
