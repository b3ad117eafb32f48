/*
 * Serves terminal and panel queries by turning each call's arguments into a string-keyed parameter
 * dictionary and passing it, with a fixed route, to the injected IClienteGenerico, then returning
 * what that client deserializes. Only the user filter methods and the line-description and
 * terminal-flag lookups use the injected ICache. The filter methods read and write it directly,
 * while the two lookups check it first and fill it from the client on a miss.
 * TravarPainelConfiguracao works against the process-wide SalvarConfiguracao singleton instead.
 * Dispose releases the client and drops the cache reference, so query and filter calls belong
 * before it.
 */
#region Imports

using System;
using System.Collections.Generic;
using Contexto.Terminais.Entidades;
using Dominio.Terminais.Contratos.Aplicacao;
using Dominio.Terminais.Especificacao;
using Dominio.Terminais.ObjetoValor;
using InfraEstrutura.Geral;

#endregion

namespace Dominio.Terminais.Servicos.Aplicacao
{
    public class TerminaisConsultaServicoCache : ITerminaisConsultaServico, IDisposable
    {
        /// <summary>
        /// Not readonly because Dispose(true) sets it to null; any cache-backed method called after
        /// disposal then dereferences null.
        /// </summary>
        private ICache _cache;
        /// <summary>
        /// Carries every remote query in this class. Dispose(true) disposes it, so this instance
        /// ends its lifetime.
        /// </summary>
        private readonly IClienteGenerico _client;

        public TerminaisConsultaServicoCache(ICache cache, IClienteGenerico client)
        {
            _cache = cache;
            _client = client;
        }

        #region Montagem Painel

        /// <summary>
        /// Sends only the company code, as its decimal string, to the CarregarTemplates route.
        /// </summary>
        public IEnumerable<Template> CarregarTemplates(int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };
            
            return _client.GetListaObjeto<Template>("Terminais/Consulta/CarregarTemplates", parametros);
        }

        /// <summary>
        /// Paged variant: take and skip go as decimal strings and asc as bool.ToString(), so
        /// take=10, skip=20, asc=true is sent as "10", "20", "True". typeOrder is passed through
        /// unchanged as the sort field.
        /// </summary>
        public IEnumerable<PainelAdministrativo> CarregarPaineis(int codEmpresa, int take, int skip, string typeOrder, bool asc)
        {
            var parametros = new Dictionary<string, string>{ { "codigoEmpresa", codEmpresa.ToString() }, { "take", take.ToString() }, { "skip", skip.ToString() }, { "typeOrder", typeOrder }, { "asc", asc.ToString() } };
            
            return _client.GetListaObjeto<PainelAdministrativo>("Terminais/Consulta/CarregarPaineis", parametros);
        }
        
        /// <summary>
        /// Same route as the paged overload, but only codigoEmpresa is sent, leaving take, skip,
        /// typeOrder and asc out of the query.
        /// </summary>
        public IEnumerable<PainelAdministrativo> CarregarPaineis(int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string>{ { "codigoEmpresa", codigoEmpresa.ToString() } };
            
            return _client.GetListaObjeto<PainelAdministrativo>("Terminais/Consulta/CarregarPaineis", parametros);
        }

        /// <summary>
        /// Returns a single DispositivoGrid object through GetObject rather than a list, using the
        /// same paging parameters as the paged CarregarPaineis.
        /// </summary>
        public DispositivoGrid CarregarDispositivos(int codigoEmpresa, int take, int skip, string typeOrder, bool asc)
        {
            var parametros = new Dictionary<string, string>{ { "codigoEmpresa", codigoEmpresa.ToString() }, { "take", take.ToString() }, { "skip", skip.ToString() }, { "typeOrder", typeOrder}, { "asc", asc.ToString()  } };
            return _client.GetObject<DispositivoGrid>("Terminais/Consulta/CarregarDispositivos", parametros);
        }

        /// <summary>
        /// Unpaged overload of the same route; only the company code is sent.
        /// </summary>
        public DispositivoGrid CarregarDispositivos(int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };
            return _client.GetObject<DispositivoGrid>("Terminais/Consulta/CarregarDispositivos", parametros);
        }

        /// <summary>
        /// Keeps one filter per user under the key built from codigoUsuario. The result is true on
        /// both paths, so it never signals failure itself.
        /// </summary>
        public bool AplicarFiltro(ObjetoFiltro filtro, int codigoUsuario)
        {
            var filtroCache = _cache.Carregar<ObjetoFiltro>(GerarChaveCache.ChaveFiltroUsuarioCodigo(codigoUsuario));
            // On a miss, the incoming filter object itself is stored under the user's key.
            if (filtroCache == null)
            {
                _cache.Adicionar(GerarChaveCache.ChaveFiltroUsuarioCodigo(codigoUsuario), filtro);
            }
            else
            {
                // On a hit, only ItensFiltro is assigned on the object returned by Carregar, and
                // Adicionar is not called again; other members of the new filter are not copied
                // across.
                filtroCache.ItensFiltro = filtro.ItensFiltro;
            }

            return true;
        }

        /// <summary>
        /// Returns the cached filter for the user, or null when nothing is stored under the key
        /// that AplicarFiltro and LimparFiltro also use.
        /// </summary>
        public ObjetoFiltro CarregarFiltroCache(int codigoUsuario)
        {
            var filtro = _cache.Carregar<ObjetoFiltro>(GerarChaveCache.ChaveFiltroUsuarioCodigo(codigoUsuario));
            if (filtro != null)
                return filtro;

            return null;
        }

        /// <summary>
        /// Removes the user's filter entry under the same key as AplicarFiltro. It returns true
        /// whether or not an entry existed.
        /// </summary>
        public bool LimparFiltro(int codigoUsuario)
        {
            _cache.RemoverCache(GerarChaveCache.ChaveFiltroUsuarioCodigo(codigoUsuario));
            return true;

        }

        /// <summary>
        /// The client result is wrapped in a RespostaConsulta. Only codigoDispositivo is placed in
        /// the query.
        /// </summary>
        public InfraEstrutura.RespostaConsulta<DispositivoEdicao> CarregarDispositivoPorCodigo(int codigoDispositivo, int codigoEmpresaUsuario)
        {
            var parametros = new Dictionary<string, string> { { "codigoDispositivo", codigoDispositivo.ToString() } };
            var resposta = _client.GetObject<DispositivoEdicao>("Terminais/Consulta/CarregarDispositivoPorCodigo", parametros);
            return new InfraEstrutura.RespostaConsulta<DispositivoEdicao>(resposta);
        }

        /// <summary>
        /// Unpaged device list for a company, sent to a separate route from the grid-shaped
        /// CarregarDispositivos.
        /// </summary>
        public IEnumerable<DispositivoEdicao> CarregarTodosDispositivos(int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } }; 
            return _client.GetListaObjeto<DispositivoEdicao>("Terminais/Consulta/CarregarTodosDispositivos", parametros);
        }

        /// <summary>
        /// The type is fully qualified because the name Terminais is also a namespace segment here.
        /// </summary>
        public IEnumerable<Dominio.Terminais.ObjetoValor.Terminais> CarregarTerminais(int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };
            return _client.GetListaObjeto<Dominio.Terminais.ObjetoValor.Terminais>("Terminais/Consulta/CarregarTerminais", parametros);
        }

        /// <summary>
        /// The terminal argument is sent as given, beside the company code.
        /// </summary>
        public IEnumerable<LinhaTerminal> CarregarLinhasTerminais(int codigoEmpresa, string terminal)
        {
            var parametros = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } ,{ "terminal", terminal } };
            return _client.GetListaObjeto<LinhaTerminal>("Terminais/Consulta/CarregarLinhasTerminais", parametros);

        }

        #region Dispose

        /// <summary>
        /// The finalizer calls Dispose(false), which releases nothing because every release step is
        /// inside the disposing branch.
        /// </summary>
        ~TerminaisConsultaServicoCache()
        {
            Dispose(false);
        }

        /// <summary>
        /// GC.SuppressFinalize is called after Dispose(true), so the finalizer does not run again
        /// once explicit disposal has happened.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true, the client is disposed but the cache is only dereferenced. The
        /// cache instance is left to whoever supplied it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_client != null)
                    _client.Dispose();

                if (_cache != null)
                    _cache = null;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Sends both the panel code and the company code, and wraps the single result in a
        /// RespostaConsulta.
        /// </summary>
        public InfraEstrutura.RespostaConsulta<PainelAdministrativo> CarregarPainelPorCodigo(int codigoPainel, int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string> { { "codigoPainel", codigoPainel.ToString() }, { "codigoEmpresa", codigoEmpresa.ToString() } };
            var painel = _client.GetObject<PainelAdministrativo>("Terminais/Consulta/CarregarPainelPorCodigo", parametros);
            return new InfraEstrutura.RespostaConsulta<PainelAdministrativo>(painel);
        }

        /// <summary>
        /// The count comes back through GetObject&lt;int&gt;, so the route's response is
        /// deserialized directly as an integer.
        /// </summary>
        public int CarregarTotalPaineis(int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };
            return _client.GetObject<int>("Terminais/Consulta/CarregarTotalPaineis", parametros);
        }

        /// <summary>
        /// Same paging parameters as CarregarPaineis, plus codigoLocal to narrow the installer's
        /// devices to one location.
        /// </summary>
        public IEnumerable<DispositivoEdicao> CarregarDispositivosInstalador(int codigoEmpresa, string codigoLocal, int take, int skip, string typeOrder, bool asc)
        {
            var parametros = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoLocal", codigoLocal.ToString() }, { "take", take.ToString() }, { "skip", skip.ToString() }, { "typeOrder", typeOrder }, { "asc", asc.ToString() } };
            return _client.GetListaObjeto<DispositivoEdicao>("Terminais/Consulta/CarregarDispositivosInstalador", parametros);

        }

        /// <summary>
        /// Unpaged overload of the same installer route, sending only the company and location.
        /// </summary>
        public IEnumerable<DispositivoEdicao> CarregarDispositivosInstalador(int codigoEmpresa, string codigoLocal)
        {
            var parametros = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoLocal", codigoLocal.ToString() } };
            return _client.GetListaObjeto<DispositivoEdicao>("Terminais/Consulta/CarregarDispositivosInstalador", parametros);
        }

        /// <summary>
        /// Count companion to the paged installer query, sent with the same company and location
        /// filter but to its own route.
        /// </summary>
        public int CarregarTotalDispositivosInstalador(int codigoEmpresa, string codigoLocal)
        {
            var parametros = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoLocal", codigoLocal.ToString() } };
            return _client.GetObject<int>("Terminais/Consulta/CarregarTotalDispositivosInstalador", parametros);

        }


        /// <summary>
        /// Returns the same Terminais type as CarregarTerminais, but from the installer locations
        /// route.
        /// </summary>
        public IEnumerable<Dominio.Terminais.ObjetoValor.Terminais> CarregarLocaisInstalador(int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };
            return _client.GetListaObjeto<Dominio.Terminais.ObjetoValor.Terminais>("Terminais/Consulta/CarregarLocaisInstalador", parametros);


        }

        /// <summary>
        /// This and the following PainelFinal loaders each send only codigoPainel, and each fetches
        /// one configuration section of that panel from its own route.
        /// </summary>
        public ObjetoValor.PainelFinal.ConfiguracaoColunas CarregarConfiguracaoColunasPorCodigoPainel(int codigoPainel)
        {
            var parametros = new Dictionary<string, string> { { "codigoPainel", codigoPainel.ToString() } };
            return _client.GetObject<ObjetoValor.PainelFinal.ConfiguracaoColunas>("Terminais/Consulta/CarregarConfiguracaoColunasPorCodigoPainel", parametros);
        }

        public ObjetoValor.PainelFinal.ConfiguracaoEmpresa CarregarConfiguracaoEmpresaPorCodigoPainel(int codigoPainel)
        {
            var parametros = new Dictionary<string, string> { { "codigoPainel", codigoPainel.ToString() } };
            return _client.GetObject<ObjetoValor.PainelFinal.ConfiguracaoEmpresa>("Terminais/Consulta/CarregarConfiguracaoEmpresaPorCodigoPainel", parametros);
        }
        
        public ObjetoValor.PainelFinal.ConfiguracaoVisualizacao CarregarConfiguracaoVisualizacaoPorCodigoPainel(int codigoPainel)
        {
            var parametros = new Dictionary<string, string> { { "codigoPainel", codigoPainel.ToString() } };
            return _client.GetObject<ObjetoValor.PainelFinal.ConfiguracaoVisualizacao>("Terminais/Consulta/CarregarConfiguracaoVisualizacaoPorCodigoPainel", parametros);
        }

        /// <summary>
        /// Fetched through GetObject with an IEnumerable target rather than GetListaObjeto, so the
        /// whole response is deserialized as one collection.
        /// </summary>
        public IEnumerable<ObjetoValor.PainelFinal.ConfiguracaoPlataforma> CarregarConfiguracaoPlataformaPorCodigoPainel(int codigoPainel)
        {
            var parametros = new Dictionary<string, string> { { "codigoPainel", codigoPainel.ToString() } };
            return _client.GetObject<IEnumerable<ObjetoValor.PainelFinal.ConfiguracaoPlataforma>>("Terminais/Consulta/CarregarConfiguracaoPlataformaPorCodigoPainel", parametros);
        }

        public ObjetoValor.PainelFinal.ConfiguracaoRodaPe CarregarConfiguracaoRodaPePorCodigoPainel(int codigoPainel)
        {
            var parametros = new Dictionary<string, string> { { "codigoPainel", codigoPainel.ToString() } };
            return _client.GetObject<ObjetoValor.PainelFinal.ConfiguracaoRodaPe>("Terminais/Consulta/CarregarConfiguracaoRodaPePorCodigoPainel", parametros);
        }

        public ObjetoValor.PainelFinal.ConfiguracaoLayout CarregarConfiguracaoLayoutPorCodigoPainel(int codigoPainel)
        {
            var parametros = new Dictionary<string, string> { { "codigoPainel", codigoPainel.ToString() } };
            return _client.GetObject<ObjetoValor.PainelFinal.ConfiguracaoLayout>("Terminais/Consulta/CarregarConfiguracaoLayoutPorCodigoPainel", parametros);
        }

        /// <summary>
        /// The parameter dictionary is empty, so the route is called with no query values.
        /// </summary>
        public List<LinhaPlataforma> CarregarPlataformas()
        {
            var parametros = new Dictionary<string, string> {};
            return _client.GetObject<List<LinhaPlataforma>>("Terminais/Consulta/CarregarPlataformas", parametros);
        }

        /// <summary>
        /// Returns the whole PainelTemplate for a panel in a single call, unlike the per-section
        /// loaders above.
        /// </summary>
        public PainelTemplate ConsultaConfiguracoesPainel(int codigoPainel)
        {
            var parametros = new Dictionary<string, string> { { "codigoPainel", codigoPainel.ToString() } };
            return _client.GetObject<PainelTemplate>("Terminais/Consulta/ConsultaConfiguracoesPainel", parametros);
        }

        /// <summary>
        /// Image loaders return the raw bytes that GetObject&lt;byte[]&gt; deserializes.
        /// </summary>
        public byte[] CarregarImagemEmpresaConfig(int codigoPainel)
        {
            var parametros = new Dictionary<string, string> { { "codigoPainel", codigoPainel.ToString() } };
            return _client.GetObject<byte[]>("Terminais/Consulta/CarregarImagemEmpresaConfig", parametros);
        }

        public byte[] CarregarImagemTipoVeiculo(int codigoTipoVeiculo, int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string> { { "codigoTipoVeiculo", codigoTipoVeiculo.ToString() }, { "codigoEmpresa", codigoEmpresa.ToString() } };
            return _client.GetObject<byte[]>("Terminais/Consulta/CarregarImagemTipoVeiculo", parametros);
        }

        /// <summary>
        /// img is sent as its decimal string beside the panel code.
        /// </summary>
        public byte[] CarregarImagemRodaPe(int img, int codigoPainel)
        {
            var parametros = new Dictionary<string, string> { { "img", img.ToString() }, { "codigoPainel", codigoPainel.ToString() } };
            return _client.GetObject<byte[]>("Terminais/Consulta/CarregarImagemRodaPe", parametros);
        }

        public IEnumerable<PainelLinha> CarregarLinhasPainel(int codigoPainel)
        {
            var parametros = new Dictionary<string, string> { { "codigoPainel", codigoPainel.ToString() } };
            return _client.GetListaObjeto<PainelLinha>("Terminais/Consulta/CarregarLinhasPainel", parametros);
        }

        /// <summary>
        /// Vehicle-type image scoped by panel, not by company as in CarregarImagemTipoVeiculo.
        /// </summary>
        public byte[] CarregarImagemTipoVeiculoPainel(int codigoTipoVeiculo, int codigoPainel)
        {
            var parametros = new Dictionary<string, string> { { "codigoTipoVeiculo", codigoTipoVeiculo.ToString() }, { "codigoPainel", codigoPainel.ToString() } };
            return _client.GetObject<byte[]>("Terminais/Consulta/CarregarImagemTipoVeiculoPainel", parametros);
        }

        /// <summary>
        /// Uses GetString, so the identifier is returned as text without object deserialization.
        /// </summary>
        public string CarregarIdentificadorPainelPorCodigoPainel(int codigoPainel)
        {
            var parametros = new Dictionary<string, string> { { "codigoPainel", codigoPainel.ToString() } };
            return _client.GetString("Terminais/Consulta/CarregarIdentificadorPainelPorCodigoPainel", parametros);
        }

        /// <summary>
        /// Read-through lookup keyed by company and line identifier. A hit returns the cached
        /// object without calling the client.
        /// </summary>
        public LinhaModelTerminais CarregarDescricaoLinha(int codigoEmpresa, string identificadorLinha)
        {
            var descricao = _cache.Carregar<LinhaModelTerminais>(GerarChaveCache.GetChaveDescricaoLinha(codigoEmpresa, identificadorLinha));
            if (descricao != null)
                return descricao;

            var parametros = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "identificadorLinha", identificadorLinha.ToString() } };
            // On a miss the Service route, not a Consulta route, is queried. Its result is stored
            // with Adicionar, which is given no expiry, unlike CarregarETerminal.
            descricao = _client.GetObject<LinhaModelTerminais>("Terminais/Service/CarregarDescricaoLinhaPorEmpresa", parametros);
            _cache.Adicionar(GerarChaveCache.GetChaveDescricaoLinha(codigoEmpresa, identificadorLinha), descricao);

            return descricao;
        }

        /// <summary>
        /// The remote answer is a string, and the method treats exactly "T" as true. Any other
        /// value, null included, yields false.
        /// </summary>
        public bool CarregarETerminal(string identificadorProximoTerminal)
        {
            var descricao = _cache.Carregar<string>(GerarChaveCache.GetChaveETerminal(identificadorProximoTerminal));
            // A cached non-null string is compared to "T" directly, so a cached "F" returns false
            // without calling the client.
            if (descricao != null)
              return descricao == "T";

            var parametros = new Dictionary<string, string> { { "codigo", identificadorProximoTerminal.ToString() } };
            descricao = _client.GetObject<string>("Terminais/Service/CarregarTerminal", parametros);
            // The answer is cached until one day after the current local time, so a changed flag
            // can take up to that long to show.
            _cache.AdicionarComExpiracao(GerarChaveCache.GetChaveETerminal(identificadorProximoTerminal), descricao, DateTime.Now.AddDays(1));

            return descricao == "T";
        }

        /// <summary>
        /// The lock is the process-wide SalvarConfiguracao list, the same one ConsultaConfiguracoesPainel
        /// releases; a panel already in it is refused with the save-in-progress message.
        /// </summary>
        public InfraEstrutura.RespostaComando TravarPainelConfiguracao(int codigoPainel)
        {
            // The response starts with Sucesso unset, and one of the two branches below fills it.
            var retorno = new InfraEstrutura.RespostaComando();

            // A true result from ValidaInstalacao means the panel is already registered in the
            // singleton, so this request is refused.
            if (Helpers.SalvarConfiguracao.Instance().ValidaInstalacao(codigoPainel))
            {
                // The error text is looked up by enum key in the XML resource reader, not written
                // inline.
                retorno.MensagemErro = InfraEstrutura.Utils.XMLResourceReader.ReadXML(Enumeradores.EMensagensRetornoPainel.SalvarConfiguracaoPainel);
                retorno.Sucesso = false;
            }
            else
            {
                // Registers the panel in the shared singleton, so later calls with the same code
                // take the refusal branch.
                Helpers.SalvarConfiguracao.Instance().NovoPainel(codigoPainel);
                retorno.Sucesso = true;
            }

            return retorno;
        }

        #region Chave Empresa

        /// <summary>
        /// Company-scoped configuration list, returned as the same Terminais type as
        /// CarregarTerminais but from its own route.
        /// </summary>
        public IEnumerable<Dominio.Terminais.ObjetoValor.Terminais> CarregarConfiguracoes(int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };
            return _client.GetListaObjeto<Dominio.Terminais.ObjetoValor.Terminais>("Terminais/Consulta/CarregarConfiguracoes", parametros);
        }


        #endregion

    }
}
