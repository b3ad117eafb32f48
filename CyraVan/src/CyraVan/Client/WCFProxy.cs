/*
 * Keeps a WCF client channel to a lines service open on a background thread, and lets callers use
 * the service's load calls only while that channel is confirmed connected. Iniciar starts the
 * Conector loop. The loop closes any old channel, opens a new HTTP or TCP channel according to
 * configuration, then pings the service while m_Conectado holds. Channel events and the first ping
 * report state changes through HandleConectado and HandleDesconectado. These flip m_Conectado
 * under s_SecaoCriticaConector, wake waiting threads and raise the public events. Dispose clears
 * m_Iniciado, which ends the loop.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Description;
using Rastreamento.CyraVan.ServicoLinhas;

namespace CyraVan.Client
{
    class WCFProxy : IDisposable
    {
        /// <summary>
        /// Busca o endereço do servidor de configuração a partir dos atributos
        /// e de outras configurações
        /// </summary>
        private string UriBus
        {
            get
            {
                string servidorBus = ConfigurationManager.AppSettings["EndpointServidorBusWCF"];
                if (UsarHttp)
                    return string.Format(
                        "http://{0}/ServicoLinhas",
                        string.IsNullOrWhiteSpace(servidorBus) ?
                            "192.168.231.61:10101" : servidorBus);
                else
                    return string.Format(
                        "net.tcp://{0}/ServicoLinhas",
                        string.IsNullOrWhiteSpace(servidorBus) ?
                            "192.168.231.61:10101" : servidorBus);
            }
        }

        private bool UsarHttp
        {
            get
            {
                // Only the text "true", in any letter case, selects HTTP; a missing key or any
                // other value selects net.tcp. The setting is read on each access, so every
                // reconnection chooses again.
                return string.Equals(ConfigurationManager.AppSettings["EndpointServidorBusHttp"], "true", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Both lock objects are static, so every instance shares them; s_SecaoCriticaConector also
        /// serves as the Monitor signal between the connector loop and the state handlers.
        /// </summary>
        private static object s_SecaoCriticaInicializacao = new object();
        private bool m_Iniciado = false;

        private static object s_SecaoCriticaConector = new object();
        /// <summary>
        /// True only from a confirmed open (the Opened event or a first successful ping) until a
        /// close, fault or failed ping.
        /// </summary>
        private bool m_Conectado = false;

        private IServicoLinhas m_Servico;
        private IServicoLinhasChannel m_Channel;
        private ChannelFactory<IServicoLinhasChannel> m_ChannelFactory;

        public WCFProxy()
        {
            m_Iniciado = false;
        }

        /// <summary>
        /// Inicia o processo de conexão
        /// </summary>
        public void Iniciar()
        {
            // The lock and flag make repeated calls start a single connector thread.
            lock (s_SecaoCriticaInicializacao)
            {
                if (m_Iniciado)
                    return;
                m_Iniciado = true;

                // The connector thread runs until Dispose clears m_Iniciado.
                new System.Threading.Thread(Conector).Start();
            }
        }

        /// <summary>
        /// Carrega todas as chaves
        /// </summary>
        internal LinhaTabelaGuid[] CarregarChaves()
        {
            // Throws InvalidOperationException while disconnected, so callers get a clear error
            // instead of a call on a missing or closed channel.
            CheckState();
            return m_Servico.CarregarChaves();
        }

        /// <summary>
        /// Carrega os eventos de atualização
        /// </summary>
        /// <returns>List of events</returns>
        internal AcumulaAtualizacoes CarregarEventos()
        {
            CheckState();
            return m_Servico.CarregarEventos();
        }

        /// <summary>
        /// Carrega a linha de acordo com o código especificado
        /// </summary>
        internal LinhaTabelaCarga CarregarLinha(int codigo)
        {
            CheckState();
            return m_Servico.CarregarLinha(codigo);
        }

        /// <summary>
        /// Carrega as linhas
        /// </summary>
        internal LinhaTabelaCarga[] CarregarLinhas()
        {
            CheckState();
            return m_Servico.CarregarLinhas();
        }

        /// <summary>
        /// Verifica se a instância está no estado de conectado
        /// </summary>
        /// <exception cref="InvalidOperationException"/>
        private void CheckState()
        {
            // The flag is read under the same lock that the connector and the event handlers use
            // to change it.
            lock(s_SecaoCriticaConector)
            {
                if (!m_Conectado)
                    throw new InvalidOperationException("proxy desconectado");
            }
        }

        /// <summary>
        /// Contrói uma instância do cliente e efetua o loop de conecção
        /// </summary>
        private void Conector()
        {
            // Any exception inside an attempt is swallowed below and followed by a 500 ms pause
            // and a fresh attempt, so the loop keeps reconnecting until disposal.
            while (m_Iniciado)
            {
                try
                {
                    lock (s_SecaoCriticaConector)
                    {
                        // Monitor.Wait releases the lock, so the state handlers can run; the 5 s
                        // slices make the loop recheck m_Iniciado even without a pulse.
                        while (m_Iniciado && m_Conectado)
                            System.Threading.Monitor.Wait(s_SecaoCriticaConector, 5 * 1000);

                        Desconectar();

                        if (UsarHttp)
                            ConectarHttp();
                        else
                            ConectarTcp();

                        // Gives the open, or the HTTP background ping that starts after 250 ms, up
                        // to 1 s to set m_Conectado; a PulseAll from HandleConectado ends the wait
                        // early. If the flag is still false, the ping loop is skipped and the
                        // outer loop reconnects.
                        System.Threading.Monitor.Wait(s_SecaoCriticaConector, 1 * 1000);

                        try
                        {
                            // A failing IsAlive call throws out of this loop into the catch below.
                            while (m_Iniciado && m_Conectado)
                            {
                                Ping();
                                System.Threading.Monitor.Wait(s_SecaoCriticaConector, 250);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Marks the proxy disconnected, raising ProxyDesconectado if it was
                            // connected, then rethrows so the outer catch pauses before
                            // reconnecting.
                            HandleDesconectado();
                            m_Conectado = false;
                            throw ex;
                        }
                    }
                }
                catch
                {
                    System.Threading.Thread.Sleep(500);
                }
            }
        }

        private void ConectarHttp()
        {
            BasicHttpBinding httpBinding = new BasicHttpBinding();
            // Both size limits are set to Int32.MaxValue so large result arrays fit in one
            // message.
            httpBinding.MaxBufferSize = int.MaxValue;
            httpBinding.MaxReceivedMessageSize = 2147483647;
            EndpointAddress endpointAddress = new EndpointAddress(UriBus);
            // The channel is built without a kept factory, so on this path Desconectar only has
            // the channel to close.
            m_Channel = ChannelFactory<IServicoLinhasChannel>.CreateChannel(httpBinding, endpointAddress);
            m_Servico = m_Channel;
            // Each service call may run for up to ten minutes before it times out.
            m_Channel.OperationTimeout = new TimeSpan(0, 10, 0);
            m_Channel.Closed += new EventHandler(InnerChannel_Closed);
            m_Channel.Faulted += new EventHandler(InnerChannel_Faulted);
            m_Channel.Open();
            // This channel has no Opened handler. Instead a background thread waits 250 ms, pings
            // the service and, only if that succeeds, reports the connection; on failure the flag
            // stays false and the connector retries.
            new System.Threading.Thread(() =>
            {
                System.Threading.Thread.Sleep(250);
                try
                {
                    Ping();
                    InnerChannel_Opened(m_Channel, null);
                }
                catch { }
            }).Start();
        }

        private void Ping()
        {
            m_Servico.IsAlive();
        }

        private void ConectarTcp()
        {
            NetTcpBinding httpBinding = new NetTcpBinding();
            httpBinding.MaxBufferSize = int.MaxValue;
            httpBinding.MaxReceivedMessageSize = 2147483647;
            // The TCP binding uses no transport or message security.
            httpBinding.Security.Mode = SecurityMode.None;
            EndpointAddress endpointAddress = new EndpointAddress(UriBus);
            ChannelFactory<IServicoLinhasChannel> channelFactory = new ChannelFactory<IServicoLinhasChannel>(httpBinding, endpointAddress);
            m_ChannelFactory = channelFactory;

            // Raises MaxItemsInObjectGraph on each operation that has the data contract serializer
            // behavior, so large object graphs can be deserialized; this happens before
            // CreateChannel so the new channel is built with it.
            foreach (OperationDescription op in channelFactory.Endpoint.Contract.Operations)
            {
                DataContractSerializerOperationBehavior dataContractBehavior =
                    op.Behaviors.Find<DataContractSerializerOperationBehavior>()
                    as DataContractSerializerOperationBehavior;
                if (dataContractBehavior != null)
                {
                    dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                }
            }

            m_Channel = channelFactory.CreateChannel();
            m_Servico = m_Channel;
            m_Channel.OperationTimeout = new TimeSpan(0, 10, 0);
            m_Channel.Closed += new EventHandler(InnerChannel_Closed);
            // On TCP the connection is reported by the Opened event, which Open below raises.
            m_Channel.Opened += new EventHandler(InnerChannel_Opened);
            m_Channel.Faulted += new EventHandler(InnerChannel_Faulted);
            m_Channel.Open();
        }

        /// <summary>
        /// Fecha a instância anterior do canal
        /// </summary>
        private void Desconectar()
        {
            // Close errors are ignored, and a factory that fails to close is aborted, so a broken
            // old connection never blocks a new attempt.
            try
            {
                if (m_Channel != null)
                    m_Channel.Close();
            }
            catch { }
            if (m_ChannelFactory != null)
            {
                try { m_ChannelFactory.Close(); }
                catch { m_ChannelFactory.Abort(); }
                m_ChannelFactory = null;
            }
        }

        private void InnerChannel_Faulted(object sender, EventArgs e)
        {
            HandleDesconectado();
        }

        /// <summary>
        /// Closing the old channel in Desconectar also lands here; since the flag is then usually
        /// already false, ProxyDesconectado is not raised twice.
        /// </summary>
        private void InnerChannel_Closed(object sender, EventArgs e)
        {
            HandleDesconectado();
        }

        private void InnerChannel_Opened(object sender, EventArgs e)
        {
            HandleConectado();
        }

        private void HandleConectado()
        {
            lock (s_SecaoCriticaConector)
            {
                // Only a real state change pulses and raises the event, so repeated open reports
                // raise ProxyConectado once; handlers run while the lock is held.
                if (!m_Conectado)
                {
                    m_Conectado = true;
                    System.Threading.Monitor.PulseAll(s_SecaoCriticaConector);
                    RaiseConectado();
                }
            }
        }

        private void HandleDesconectado()
        {
            lock (s_SecaoCriticaConector)
            {
                if (m_Conectado)
                {
                    m_Conectado = false;
                    System.Threading.Monitor.PulseAll(s_SecaoCriticaConector);
                    RaiseDesconectado();
                }
            }
        }

        ~WCFProxy()
        {
            Dispose();
        }

        public event Action ProxyConectado;
        public event Action ProxyDesconectado;

        private void RaiseConectado()
        {
            // The local copy keeps the delegate from turning null between the check and the call.
            var handler = ProxyConectado;
            if (handler != null)
                handler();
        }

        private void RaiseDesconectado()
        {
            var handler = ProxyDesconectado;
            if (handler != null)
                handler();
        }

        /// <summary>
        /// Clearing m_Iniciado ends the connector at its next check, within one 5 s or 250 ms wait;
        /// a second call returns early.
        /// </summary>
        public void Dispose()
        {
            lock (s_SecaoCriticaInicializacao)
            {
                if (!m_Iniciado)
                    return;

                m_Iniciado = false;

                Desconectar();
            }
        }

        /// <summary>
        /// Carrega veículos e operações realizadas organizados em estruturas
        /// achatadas para acelerar o transporte
        /// </summary>
        internal VeiculosOpRealizadasCarga[] CarregarVeiOpRealizada()
        {
            // Same check-then-call pattern as the other load methods.
            CheckState();
            return m_Servico.CarregarVeiOpRealizada();
        }
    }
}
