using FirebirdSql.Data.FirebirdClient;
using Dalnolia.Infra.RabbitMQ;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Dominio.Operacao.Eventos
{
    /// <summary>
    /// Singleton that listens for the EVT_LINHAS Firebird event and relays each notification to the
    /// line-events queue.
    /// </summary>
    public class LinhasEventos
    {
        #region Variáveis

        /// <summary>
        /// Instância da classe LinhasEventos
        /// </summary>
        private static LinhasEventos instance;

        /// <summary>
        /// Conexão com o banco de dados Firebird
        /// </summary>
        private readonly FbConnection conn;

        /// <summary>
        /// Evento do banco de dados Firebird
        /// </summary>
        private readonly FbRemoteEvent events;

        /// <summary>
        /// Indica se a escuta dos eventos foi iniciada com sucesso
        /// </summary>
        private readonly bool ativo;

        #endregion Variáveis

        #region Construtores

        /// <summary>
        /// Método construtor da classe
        /// </summary>
        private LinhasEventos(Dalnolia.Infra.RabbitMQ.interfaces.IConnectionRabbitMQ connection)
        {
            try
            {
                var publish = connection.CreatePublish(TipoMQ.Web_AtualizarEventos_Linha.Descricao());

                conn = new FbConnection(ConfigurationManager.ConnectionStrings["ServidorDadosContexto"].ConnectionString);
                conn.Open();

                var eventsToWatch = new List<string> { "EVT_LINHAS" };

                events = new FbRemoteEvent(ConfigurationManager.ConnectionStrings["ServidorDadosContexto"].ConnectionString);
                // The message body is empty and event counts are not forwarded. Receivers must
                // query the database to learn what changed.
                events.RemoteEventCounts += (sender, e) => publish.SendMessage("");
                // The handler is attached before QueueEvents so that no notification arrives
                // without a handler.
                events.Open();
                events.QueueEvents(eventsToWatch);

                // Events are cancelled before the connection is closed.
                conn.Disposed += (sender, e) =>
                {
                    // Cancela os eventos
                    events.CancelEvents();
                    // Fecha a conexão com o banco de dados do firebird.
                    conn.Close();

                    instance = instance ?? new LinhasEventos(connection);
                };

                ativo = true;
            }
            catch (Exception ex)
            {
                // Construction errors are logged and the connection is released. Instance does not
                // keep an inactive object, so later calls try again.
                Logger.Error(ex);
                conn?.Dispose();
            }
        }

        #endregion Construtores

        #region Métodos

        /// <summary>
        /// Retorna uma instância para acesso aos métodos da classe
        /// </summary>
        /// <returns>Instância da classe corrente</returns>
        public static LinhasEventos Instance(Dalnolia.Infra.RabbitMQ.interfaces.IConnectionRabbitMQ connection)
        {
            // Only the first call's connection is used, and later calls return the stored
            // instance.
            if (instance == null || !instance.ativo)
                instance = new LinhasEventos(connection);

            return instance;
        }

        #endregion Métodos
    }
}
