/*
 * Keeps one RemObjects SDK TCP client channel to the bus server and forwards synchronous requests
 * through the generated servicoBus_Proxy. Ativar builds the channel, binary message and proxy in
 * Configurar. It then parks the calling thread on m_Sync until OnConnected or OnDisconnected
 * pulses it, which is how activation waits for the first connection outcome. While Ativo is true,
 * a disconnection tears everything down and connects again; when Ativo is false it only clears
 * m_Conectado. The request methods need a configured channel, because m_Proxy is null after
 * Desativar.
 */
using ServicoRalriLio.Sync;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using RemObjects.SDK;
using InfraEstrutura;

namespace ServicoRalriLio.Delphi.ServidorBus.Client
{
    internal class BusProxy : IDisposable
    {
        /// <summary>
        /// Created lazily on first access without a lock. Dispose resets it to null, so a later
        /// access builds a new client.
        /// </summary>
        private static BusProxy s_Instancia;
        private SuperTcpClientChannel m_Canal;
        private BinMessage m_Mensagem;
        private servicoBus_Proxy m_Proxy;
        private IPEndPoint m_Endpoint;
        private Lock m_Sync;
        /// <summary>
        /// Volatile so reads in Conectado and in the Ativar loop see the writes made by the event
        /// handlers.
        /// </summary>
        private volatile bool m_Conectado;
        private volatile bool m_Disposed;

        public static BusProxy Instancia
        {
            get
            {
                if (s_Instancia == null)
                    s_Instancia = new BusProxy();
                return s_Instancia;
            }
        }

        private BusProxy()
        {
            m_Sync = new Lock();
        }

        public bool Ativo { get; private set; }
        public bool Conectado { get { return m_Conectado; } }

        /// <summary>
        /// Swallows any failure from Desativar, so disposal always clears the singleton and marks
        /// the instance disposed.
        /// </summary>
        public void Dispose()
        {
            if (!m_Disposed)
            {
                try
                {
                    Desativar();
                }
                catch
                { /*não quero que falhe nunca*/ }
                s_Instancia = null;
                m_Disposed = true;
            }
        }

        /// <summary>
        /// Reconnects only when the endpoint changes. The comparison uses !=, which for IPEndPoint
        /// compares references, so a new IPEndPoint with the same address and port still triggers a
        /// full Desativar and reconnect.
        /// </summary>
        public void Ativar(IPEndPoint endpoint)
        {
            if (Ativo)
            {
                if (endpoint != m_Endpoint)
                    Desativar();
                else return;
            }
            m_Endpoint = endpoint;
            Configurar();
            Ativar();
        }

        /// <summary>
        /// Loops until activation succeeds. After a throwing attempt, Ativo is false, so it sleeps
        /// 250 ms and tries again, rebuilding the channel if it was cleared.
        /// </summary>
        private void Ativar()
        {
            m_Conectado = false;

            do
            {
                try
                {
                    if (m_Canal == null)
                        Configurar();

                    lock (m_Sync)
                    {
                        m_Canal.Active = true;
                        Ativo = true;
                        // Monitor.Wait releases m_Sync so OnConnected or OnDisconnected can enter
                        // the lock, then blocks here until one of them calls Notify.
                        m_Sync.Wait();
                    }
                }
                catch
                {
                    Ativo = false;
                }
                Thread.Sleep(250);
            }
            while (!Ativo && !m_Conectado);
        }

        private void Configurar()
        {
            m_Canal = new SuperTcpClientChannel();
            m_Canal.Hostname = m_Endpoint.Address.ToString();
            m_Canal.Port = m_Endpoint.Port;

            m_Mensagem = new BinMessage();
            // Scales the library's default message-size limits by 1024, so larger table payloads
            // fit.
            m_Mensagem.MaxDecompressedMessageSize *= 1024;
            m_Mensagem.MaxMessageSize *= 1024;

            m_Proxy = new servicoBus_Proxy(m_Mensagem, m_Canal);

            // Handlers are attached to each new channel, since Configurar replaces m_Canal on
            // every reconnect.
            m_Canal.OnConnected += OnConnected;
            m_Canal.OnDisconnected += OnDisconnected;
            m_Canal.OnException += OnException;

            // define o AutoReconnect como falso, pois senão quando um logout ocorre o servidor reinicia a conexão de novo
            m_Canal.AutoReconnect = false;

            // aplica o timeout para evitar que a conexão fique travada como estava mostrando as janelas de erro do sistema e não podendo fazer o login novamente.
            m_Canal.RequestTimeout = 60000;
        }

        /// <summary>
        /// Does nothing when the channel and message are already gone. Afterwards m_Proxy is null,
        /// so the request methods cannot be used until Ativar runs again.
        /// </summary>
        public void Desativar()
        {
            if (m_Canal != null)
            {
                m_Canal.Dispose();
                m_Canal.Active = false;
                Ativo = false;
                m_Conectado = false;
                m_Canal = null;
                m_Proxy = null;
            }
            if (m_Mensagem != null)
            {
                m_Mensagem.Dispose();
                m_Mensagem = null;
            }
        }

        public event ThreadStart AoConectar;
        public event ThreadStart AoDesconectar;

        /// <summary>
        /// Runs under m_Sync. Monitor locks are reentrant, so the nested Ativar can take the lock
        /// again and wait for the new connection before Notify wakes the original waiter.
        /// </summary>
        private void OnDisconnected(object sender, EventArgs e)
        {
            lock (m_Sync)
            {
                if (AoDesconectar != null)
                    AoDesconectar();
                if (Ativo)
                {
                    Desativar();
                    Ativar();
                }
                else
                    m_Conectado = false;
                m_Sync.Notify();
            }
        }

        private void OnConnected(object sender, EventArgs e)
        {
            lock (m_Sync)
            {
                if (AoConectar != null)
                    AoConectar();
                m_Conectado = true;
                m_Sync.Notify();
            }
        }

        private void OnException(object sender, RequestExceptionEventArgs e)
        {
            // Tells the channel not to retry the failed request; the exception is only logged
            // here.
            e.Retry = false;
            Logger.Error(e.Exception);
        }


        #region Métodos de requisição


        /// <summary>
        /// Sends one request per key and keeps only the first row of each, and only when its
        /// dataHoraFimRealizado reports IsNull(). For example, keys 10, 11 and 12, where 11 returns
        /// no rows and 12 has an end time set, yield only the row for 10.
        /// </summary>
        public linhaTabela[] CarregarLinhasTabelas()
        {
            var lista = new List<linhaTabela>();
            var chaves = CarregarChavesLinhas();

            for (int i = 0; i < chaves.Length; i++)
            {
                var fcv = CarregarLinhasTabelas(chaves[i].codigoLinhaTabela).FirstOrDefault();
                if (fcv != null)
                {
                    if (fcv.dataHoraFimRealizado.IsNull())
                        lista.Add(fcv);
                }
            }

            return lista.ToArray();
        }

        public linhaTabela[] CarregarLinhasTabelas(int codigo)
        {
            return m_Proxy.carregarLinhasTabelas(codigo);
        }            

        public ServicoRalriLio.LinhasTabelasAtualizacao[] CarregarChavesLinhas()
        {
            return m_Proxy.carregarLinhasTabelasPk();
        }

        public ServicoRalriLio.acumulaAtualizacoes CarregarAtualizacoes()
        {
            return m_Proxy.getAll_ListasAtualizacoes();
        }

        public ServicoRalriLio.metadadosTabelas[] CarregarMetadados()
        {
            return m_Proxy.carregarMetadadosTabelasCampos();
        }
        #endregion
    }
}
