/*
 * Exposes one shared bridge that answers IRalriLio requests by calling the BusProxy client and
 * turning its raw rows, keys and updates into domain objects through ConversorLinhas and
 * ConversorEventos. Iniciar must run first, because it is what assigns m_Proxy, hooks the proxy's
 * connect and disconnect events and activates the connection with the configured bus server
 * address. Until then Conectado reports false and the loading methods have no proxy to call. The
 * proxy's connection events are relayed unchanged through AoConectar and AoDesconectar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ServicoRalriLio.Config;
using System.Threading;
using InfraEstrutura;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.Eventos;
using ServicoRalriLio.Delphi.ServidorBus.Client;
using Dominio.Operacao.ObjetoValor.Eventos;

namespace ServicoRalriLio.Controller
{
    public class BridgeController : IRalriLio, IDisposable
    {
        /// <summary>
        /// Lock object guarding lazy creation of s_Instancia, so concurrent first accesses still
        /// produce a single controller.
        /// </summary>
        private static object s_SecaoCriticaInstancia = new object();
        private static BridgeController s_Instancia;
        private ServicoRalriLio.Delphi.ServidorBus.Client.BusProxy m_Proxy;
        private bool m_Disposed;

        public static BridgeController Instancia
        {
            get
            {
                lock (s_SecaoCriticaInstancia)
                {
                    if (s_Instancia == null)
                        s_Instancia = new BridgeController();
                    return s_Instancia;
                }
            }
        }

        /// <summary>
        /// Private, so instances come only from Instancia.
        /// </summary>
        private BridgeController()
        {
        }

        public void Iniciar()
        {
            m_Proxy = BusProxy.Instancia;

            m_Proxy.AoConectar += ProxyConectado;
            m_Proxy.AoDesconectar += ProxyDesconectado;

            // BusProxy.Ativar keeps this thread until the channel signals a connection or
            // disconnection, retrying every 250 ms while activation throws, so Iniciar does not
            // return before then.
            m_Proxy.Ativar(Configuracao.ServidorBUS);
        }

        public void Parar()
        {
            m_Proxy.Desativar();
        }

        /// <summary>
        /// Also disposes the shared BusProxy and clears s_Instancia, so the next Instancia access
        /// builds a fresh controller that needs Iniciar again.
        /// </summary>
        public void Dispose()
        {
            if (!m_Disposed)
            {
                m_Disposed = true;
                if (m_Proxy != null)
                    m_Proxy.Dispose();
                s_Instancia = null;
            }
        }

        #region Requisicoes do Proxy
        /// <summary>
        /// Retries the full load every 250 ms after each failure, logging the exception. It gives
        /// up and returns null once the proxy is no longer both connected and active. An empty
        /// array counts as success and ends the loop.
        /// </summary>
        private linhaTabela[] CarregarLinhasProxy()
        {
            linhaTabela[] lista = null;
            do
            {
                try
                {
                    lista = m_Proxy.CarregarLinhasTabelas();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    Thread.Sleep(250);
                }
            }
            while (lista == null && m_Proxy.Conectado && m_Proxy.Ativo);

            return lista;
        }
        #endregion

        #region IRalriLio
        public List<FcvOP> CarregarLinhas()
        {
            var linhas = CarregarLinhasProxy();
            var descricaoCampos = CarregarCamposDescricao();

            var conversor = new ConversorLinhas(descricaoCampos);
            return conversor.ConverterLinhas(linhas).ToList();
        }

        public List<ChaveFcvOP> CarregarChaves()
        {
            List<ChaveFcvOP> retorno = new List<ChaveFcvOP>();

            // No retry here: a failure from the proxy propagates to the caller.
            var linhasProxy = m_Proxy.CarregarChavesLinhas();
            foreach (var item in linhasProxy)
            {
                retorno.Add(new ChaveFcvOP() 
                { 
                    CodigoFCV = item.codigoLinhaTabela, 
                    GuidFCV = item.LinhaTabelaGuid.ToString() 
                });
            }

            return retorno;
        }

        public ContainerEventos CarregarEventos()
        {
            var linhasAtualizacao = m_Proxy.CarregarAtualizacoes();

            var conversor = new ConversorEventos();
            return conversor.ConverterEventos(linhasAtualizacao);
        }

        /// <summary>
        /// Sends one request per key. Unlike CarregarLinhas, every row returned for each code is
        /// kept, with no filter on dataHoraFimRealizado. An empty key list yields an empty result.
        /// </summary>
        public List<FcvOP> CarregarFCVs(List<ChaveFcvOP> chaves)
        {
            var fcvsList = new List<linhaTabela>();
            foreach (var item in chaves)
            {
                fcvsList.AddRange(m_Proxy.CarregarLinhasTabelas(item.CodigoFCV));
            }

            var descricaoCampos = CarregarCamposDescricao();
            var conversor = new ConversorLinhas(descricaoCampos);
            return conversor.ConverterLinhas(fcvsList.ToArray()).ToList();
        }

        /// <summary>
        /// Always returns a new empty map, so the converters receive no field descriptions.
        /// </summary>
        private Dictionary<int, bool> CarregarCamposDescricao()
        {
            return new Dictionary<int, bool>();
        }

        /// <summary>
        /// False before Iniciar, because m_Proxy is still null.
        /// </summary>
        public bool Conectado { get { return m_Proxy != null && m_Proxy.Conectado; } }
        public event Action AoConectar;
        public event Action AoDesconectar;

        /// <summary>
        /// Runs from BusProxy's event handler while BusProxy holds its m_Sync lock, so subscribers
        /// execute with that lock taken.
        /// </summary>
        private void ProxyConectado()
        {
            if (AoConectar != null)
                AoConectar();
        }

        private void ProxyDesconectado()
        {
            if (AoDesconectar != null)
                AoDesconectar();
        }

        /// <summary>
        /// Always returns a new empty list.
        /// </summary>
        public List<NovaOperacaoVeiculo> RecarregarNovasOperacoesVeiculos()
        {
            return new List<NovaOperacaoVeiculo>();
        } 
        #endregion
    }
}
