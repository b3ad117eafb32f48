/*
 * Wraps a WCFProxy in a lazily created, process-wide singleton and turns the proxy's raw data into
 * domain objects. Callers get the instance, call Iniciar to create and start the proxy, and then
 * use the load methods. Dispose stops and releases the proxy through Parar. All of these lifecycle
 * steps share the one static lock. The proxy's connect and disconnect notifications are passed on
 * as AoConectar and AoDesconectar.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CyraVan.Client;
using Dominio.Operacao.Eventos;
using CyraVan.Conversor;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.ObjetoValor.Eventos;
namespace CyraVan.Controller
{
    public class CyraVanController : IDisposable, IRalriLio
    {
        private static Object s_SecaoCritica = new object();
        private static CyraVanController s_Instancia;
        /// <summary>
        /// Builds the instance on first access under the shared lock, so concurrent callers receive
        /// the same object; once Dispose clears s_Instancia, the next access creates a new one.
        /// </summary>
        public static CyraVanController Instancia
        {
            get
            {
                lock (s_SecaoCritica)
                {
                    if (s_Instancia == null)
                        s_Instancia = new CyraVanController();
                    return s_Instancia;
                }
            }
        }

        private Boolean m_IsDisposed = false;
        private Boolean m_Iniciado = false;
        private WCFProxy m_Proxy;

        private CyraVanController()
        {
            this.m_Iniciado = this.m_IsDisposed = false;
        }

        /// <summary>
        /// Runs Dispose if the object is collected without an explicit call; the m_IsDisposed check
        /// keeps a second run from stopping the proxy again.
        /// </summary>
        ~CyraVanController()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            lock (s_SecaoCritica)
            {
                if (this.m_IsDisposed)
                    return;
                // Setting the flag before Parar makes any later Dispose return at the check above.
                this.m_IsDisposed = true;
                this.Parar();
                s_Instancia = null;
            }
        }

        /// <summary>
        /// Must run before any load method, because those call m_Proxy directly and it is null
        /// until this point; repeated calls do nothing while started.
        /// </summary>
        public void Iniciar()
        {
            lock (s_SecaoCritica)
            {
                if (this.m_Iniciado)
                    return;
                this.m_Proxy = new WCFProxy();
                // Handlers are attached before the proxy's Iniciar so notifications raised while
                // it starts reach them.
                this.m_Proxy.ProxyConectado += this.ProxyConectado;
                this.m_Proxy.ProxyDesconectado += this.ProxyDesconectado;
                this.m_Proxy.Iniciar();
                this.m_Iniciado = true;
            }
        }

        private void Parar()
        {
            lock (s_SecaoCritica)
            {
                if (!this.m_Iniciado)
                    return;
                this.m_Proxy.Dispose();
                this.m_Proxy = null;
                this.m_Iniciado = false;
            }
        }

        public event System.Action AoConectar;

        public event System.Action AoDesconectar;

        private void ProxyConectado()
        {
            // The null check covers the case where nobody has subscribed.
            if (AoConectar != null)
                AoConectar();
        }

        private void ProxyDesconectado()
        {
            if (AoDesconectar != null)
                AoDesconectar();
        }

        public List<FcvOP> CarregarLinhas()
        {
            return this.CarregarFCVs(this.CarregarChaves());
        }

        /// <summary>
        /// Copies each proxy key's Codigo and Guid into a domain key, keeping the proxy's order.
        /// </summary>
        public List<ChaveFcvOP> CarregarChaves()
        {
            var chavesFCV = m_Proxy.CarregarChaves();
            var chavesFCVDominio = new List<ChaveFcvOP>(chavesFCV.Length);
            foreach (var chaveFCV in chavesFCV)
            {
                chavesFCVDominio.Add(new ChaveFcvOP()
                {
                    CodigoFCV = chaveFCV.Codigo,
                    GuidFCV = chaveFCV.Guid
                });
            }
            return chavesFCVDominio;
        }

        public ContainerEventos CarregarEventos()
        {
            ConversorEventos ConversorEventos = new ConversorEventos();
            var Eventos = this.m_Proxy.CarregarEventos();
            return ConversorEventos.ConverterContainer(Eventos);
        }

        public List<NovaOperacaoVeiculo> RecarregarNovasOperacoesVeiculos()
        {
            var operacoesVeiculos = this.m_Proxy.CarregarVeiOpRealizada();
            return operacoesVeiculos.Select(v => new NovaOperacaoVeiculo()
            {
                CodigoOperacao = v.CodigoOperacao,
                CodigoVeiculo = v.CodigoVeiculo
            }).ToList();
        }

        /// <summary>
        /// A key whose load or conversion throws is skipped, so the result can be shorter than
        /// chaves; with three keys and the second failing, two lines come back, in key order.
        /// </summary>
        public List<FcvOP> CarregarFCVs(List<ChaveFcvOP> chaves)
        {
            ConversorLinhas ConversorLinhas = new ConversorLinhas();
            var Falhas = 0;
            var LinhasCarregadas = new List<FcvOP>();
            int LinhasFalhas = 0;
            foreach (var chave in chaves)
            {
                try
                {
                    var LinhaCarregada = ConversorLinhas.Converter(this.m_Proxy.CarregarLinha(chave.CodigoFCV));
                    LinhasCarregadas.Add(LinhaCarregada);
                    Falhas = chave.CodigoFCV;
                }
                catch (Exception)
                {
                    ++LinhasFalhas;
                }
            }
            return LinhasCarregadas;
        }
    }
}
