/*
 * Exposes the terminal and panel read queries through one object that never lets an exception
 * reach the caller. The constructor builds a two-layer chain: an inner
 * TerminaisConsultaServicoDadosBD, given the entity query service and the shared service, wrapped
 * by a TerminaisConsultaServicoDadosCache given the cache. Each public query forwards its
 * arguments unchanged to that chain. If the call throws, the exception is logged and a fallback is
 * returned: null for single objects, strings and byte arrays, an empty list for collections, and 0
 * for counts. Disposing this object disposes the chain.
 */
using System;
using System.Collections.Generic;
using Contexto.Terminais.DB;
using Dominio.Comum.Contratos.Dados;
using Dominio.Terminais.Contratos.Dados;
using Dominio.Terminais.ObjetoValor;
using Dominio.Terminais.ObjetoValor.PainelFinal;
using Contexto.Terminais.Entidades;
using InfraEstrutura.Geral;

namespace Dominio.Terminais.Servicos.Dados
{
    /// <summary>
    /// Implements the same interface as the wrapped chain, so callers can use it in place of the
    /// chain. It adds only the exception guard and ownership of the chain's lifetime.
    /// </summary>
    [ActiveClassUnityDados]
    public class TerminaisConsultaServicoDados : ITerminaisConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Outermost layer of the chain, created once in the constructor and never replaced. Every
        /// query goes through it, and Dispose(true) releases it.
        /// </summary>
        private readonly ITerminaisConsultaServicoDados _servico;

        /// <summary>
        /// The three dependencies are not stored here. They are handed straight to the layers being
        /// built, so this class cannot query the database or cache except through _servico.
        /// </summary>
        public TerminaisConsultaServicoDados(InfraEstrutura.Geral.Dominio.Contexto.IConsultaEntidadesDominioServico<ContextoTerminais> servicoBD, ICache cache, IComumConsultaServicoDados servicoComum)
        {
            // Order matters: the BD layer is built first and passed into the cache layer. Every
            // call therefore reaches the cache layer first, and the BD instance is reachable only
            // through it.
            _servico = new TerminaisConsultaServicoDadosCache(new TerminaisConsultaServicoDadosBD(servicoBD, servicoComum), cache);
        }

        /// <summary>
        /// Paged overload; take, skip, typeOrder and asc reach the chain untouched, so no paging or
        /// ordering is checked or defaulted here. On failure the caller gets null rather than an
        /// empty grid.
        /// </summary>
        public DispositivoGrid CarregarDispositivos(int codigoEmpresa, int take, int skip, string typeOrder, bool asc)
        {
            try
            {
                return _servico.CarregarDispositivos(codigoEmpresa, take, skip, typeOrder, asc);
            }
            catch (Exception ex)
            {
                // The exception is logged and then swallowed; nothing is rethrown, so a failure is
                // visible to the caller only through the fallback value.
                InfraEstrutura.Logger.Error(ex);
                // Null is the fallback for single-object results, so callers must test for null
                // before reading grid members.
                return null;
            }
        }

        /// <summary>
        /// Unpaged overload for the same company; same null-on-failure rule as the paged version.
        /// </summary>
        public DispositivoGrid CarregarDispositivos(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarDispositivos(codigoEmpresa);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Null here can mean either a failed query or whatever the chain returns for an unknown
        /// code; this wrapper does not tell them apart.
        /// </summary>
        public DispositivoEdicao CarregarDispositivoPorCodigo(int codigoDispositivo)
        {
            try
            {
                return _servico.CarregarDispositivoPorCodigo(codigoDispositivo);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Collection results fall back to a new empty List, so callers can enumerate the result
        /// without a null check even after a failure.
        /// </summary>
        public IEnumerable<Contexto.Terminais.Entidades.Template> CarregarTemplates(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarTemplates(codigoEmpresa);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return new List<Contexto.Terminais.Entidades.Template>();
            }
        }

        /// <summary>
        /// Paged panel list; arguments pass through unchanged and a failure yields an empty list,
        /// which looks the same as a page with no rows.
        /// </summary>
        public IEnumerable<PainelAdministrativo> CarregarPaineis(int codEmpresa, int take, int skip, string typeOrder, bool asc)
        {
            try
            {
                return _servico.CarregarPaineis(codEmpresa, take, skip, typeOrder, asc);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return new List<PainelAdministrativo>();
            }
        }

        /// <summary>
        /// Unpaged panel list for one company, with an empty list on failure.
        /// </summary>
        public IEnumerable<PainelAdministrativo> CarregarPaineis(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarPaineis(codigoEmpresa);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return new List<PainelAdministrativo>();
            }
        }

        /// <summary>
        /// Terminal list for a company; empty list on failure.
        /// </summary>
        public IEnumerable<ObjetoValor.Terminais> CarregarTerminais(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarTerminais(codigoEmpresa);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return new List<ObjetoValor.Terminais>();
            }
        }

        /// <summary>
        /// All devices for a company without paging; empty list on failure.
        /// </summary>
        public IEnumerable<DispositivoEdicao> CarregarTodosDispositivos(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarTodosDispositivos(codigoEmpresa);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return new List<DispositivoEdicao>();
            }
        }

        /// <summary>
        /// The terminal string is forwarded as given, including null or empty; any check happens in
        /// the chain.
        /// </summary>
        public IEnumerable<LinhaTerminal> CarregarLinhasTerminais(int codigoEmpresa, string terminal)
        {
            try
            {
                return _servico.CarregarLinhasTerminais(codigoEmpresa, terminal);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return new List<LinhaTerminal>();
            }
        }

        /// <summary>
        /// The finalizer calls Dispose(false), which touches nothing, because _servico may already
        /// have been finalized when the finalizer runs.
        /// </summary>
        ~TerminaisConsultaServicoDados()
        {
            Dispose(false);
        }

        /// <summary>
        /// Disposes the chain, then suppresses finalization since nothing is left for the finalizer
        /// to do.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing == true path releases _servico; it is the single managed resource
        /// this class holds.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
                this._servico.Dispose();
        }

        /// <summary>
        /// Single panel by code; null on failure.
        /// </summary>
        public PainelAdministrativo CarregarPainelPorCodigo(int codigoPainel)
        {
            try
            {
                return _servico.CarregarPainelPorCodigo(codigoPainel);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Count queries fall back to 0, so a failed count cannot be told apart from a real zero.
        /// For example, a pager dividing 0 by its page size will show no pages.
        /// </summary>
        public int CarregarTotalPaineis(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarTotalPaineis(codigoEmpresa);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return 0;
            }
        }

        /// <summary>
        /// Paged devices for an installer location; codigoLocal and the paging arguments pass
        /// through unchanged, with an empty list on failure.
        /// </summary>
        public IEnumerable<DispositivoEdicao> CarregarDispositivosInstalador(int codigoEmpresa, string codigoLocal, int take, int skip, string typeOrder, bool asc)
        {
            try
            {
                return _servico.CarregarDispositivosInstalador(codigoEmpresa, codigoLocal, take, skip, typeOrder, asc);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return new List<DispositivoEdicao>();
            }
        }

        /// <summary>
        /// Unpaged variant of the installer device list; empty list on failure.
        /// </summary>
        public IEnumerable<DispositivoEdicao> CarregarDispositivosInstalador(int codigoEmpresa, string codigoLocal)
        {
            try
            {
                return _servico.CarregarDispositivosInstalador(codigoEmpresa, codigoLocal);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return new List<DispositivoEdicao>();
            }
        }

        /// <summary>
        /// Total that pairs with the paged installer list; returns 0 on failure, like the panel
        /// count.
        /// </summary>
        public int CarregarTotalDispositivosInstalador(int codigoEmpresa, string codigoLocal)
        {
            try
            {
                return _servico.CarregarTotalDispositivosInstalador(codigoEmpresa, codigoLocal);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return 0;
            }
        }

        /// <summary>
        /// Installer locations are returned as the same Terminais type as CarregarTerminais; empty
        /// list on failure.
        /// </summary>
        public IEnumerable<ObjetoValor.Terminais> CarregarLocaisInstalador(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarLocaisInstalador(codigoEmpresa);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return new List<ObjetoValor.Terminais>();
            }
        }

        /// <summary>
        /// The ativacao flag is forwarded unchanged; on failure an empty list of codes is returned,
        /// which callers cannot tell apart from "no terminals affected".
        /// </summary>
        public IEnumerable<string> CarregarCodigosTerminaisAtivacaoDesativacaoDispositivoPainel(int codigoDispositivo, bool ativacao)
        {
            try
            {
                return _servico.CarregarCodigosTerminaisAtivacaoDesativacaoDispositivoPainel(codigoDispositivo, ativacao);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return new List<string>();
            }
        }

        /// <summary>
        /// Each panel configuration getter below follows the same rule: delegate by panel code,
        /// null on failure.
        /// </summary>
        public ConfiguracaoColunas CarregarConfiguracaoColunasPorCodigoPainel(int codigoPainel)
        {
            try
            {
                return _servico.CarregarConfiguracaoColunasPorCodigoPainel(codigoPainel);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the entity type from the data context rather than a value object; null on
        /// failure.
        /// </summary>
        public Contexto.Terminais.Entidades.PainelTemplate ConsultaConfiguracoesPainel(int codigoPainel)
        {
            try
            {
                return _servico.ConsultaConfiguracoesPainel(codigoPainel);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return null;
            }
        }

        public ConfiguracaoEmpresa CarregarConfiguracaoEmpresaPorCodigoPainel(int codigoPainel)
        {
            try
            {
                return _servico.CarregarConfiguracaoEmpresaPorCodigoPainel(codigoPainel);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return null;
            }
        }

        public ConfiguracaoVisualizacao CarregarConfiguracaoVisualizacaoPorCodigoPainel(int codigoPainel)
        {
            try
            {
                return _servico.CarregarConfiguracaoVisualizacaoPorCodigoPainel(codigoPainel);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// The only configuration getter returning a collection, so its fallback is an empty list
        /// instead of null.
        /// </summary>
        public IEnumerable<ConfiguracaoPlataforma> CarregarConfiguracaoPlataformaPorCodigoPainel(int codigoPainel)
        {
            try
            {
                return _servico.CarregarConfiguracaoPlataformaPorCodigoPainel(codigoPainel);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return new List<ConfiguracaoPlataforma>();
            }
        }

        public ConfiguracaoRodaPe CarregarConfiguracaoRodaPePorCodigoPainel(int codigoPainel)
        {
            try
            {
                return _servico.CarregarConfiguracaoRodaPePorCodigoPainel(codigoPainel);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return null;
            }
        }

        public ConfiguracaoLayout CarregarConfiguracaoLayoutPorCodigoPainel(int codigoPainel)
        {
            try
            {
                return _servico.CarregarConfiguracaoLayoutPorCodigoPainel(codigoPainel);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Takes no company or panel filter; falls back to an empty List, matching its concrete
        /// List return type.
        /// </summary>
        public List<LinhaPlataforma> CarregarPlataformas()
        {
            try
            {
                return _servico.CarregarPlataformas();
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return new List<LinhaPlataforma>();
            }
        }

        /// <summary>
        /// Image getters return raw byte arrays and fall back to null, so callers must handle a
        /// missing image before writing it out.
        /// </summary>
        public byte[] CarregarImagemEmpresaConfig(int codigoPainel)
        {
            try
            {
                return _servico.CarregarImagemEmpresaConfig(codigoPainel);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// The vehicle-type image is keyed by type and company; both codes are forwarded as given.
        /// </summary>
        public byte[] CarregarImagemTipoVeiculo(int codigoTipoVeiculo, int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarImagemTipoVeiculo(codigoTipoVeiculo, codigoEmpresa);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// img is forwarded as given together with the panel code; null on failure.
        /// </summary>
        public byte[] CarregarImagemRodaPe(int img, int codigoPainel)
        {
            try
            {
                return _servico.CarregarImagemRodaPe(img, codigoPainel);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Panel lines; falls back to an empty List.
        /// </summary>
        public List<PainelLinha> CarregarLinhasPainel(int codigoPainel)
        {
            try
            {
                return _servico.CarregarLinhasPainel(codigoPainel);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return new List<PainelLinha>();
            }
        }

        /// <summary>
        /// Vehicle-type image keyed by panel instead of company; null on failure.
        /// </summary>
        public byte[] CarregarImagemTipoVeiculoPainel(int codigoTipoVeiculo, int codigoPainel)
        {
            try
            {
                return _servico.CarregarImagemTipoVeiculoPainel(codigoTipoVeiculo, codigoPainel);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// String result with null as the failure value, so an empty string, if returned, comes
        /// from the chain.
        /// </summary>
        public string CarregarIdentificadorPainelPorCodigoPainel(int codigoPainel)
        {
            try
            {
                return _servico.CarregarIdentificadorPainelPorCodigoPainel(codigoPainel);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Same return type as CarregarTerminais, but it goes to a separate method on the chain;
        /// empty list on failure.
        /// </summary>
        public IEnumerable<ObjetoValor.Terminais> CarregarConfiguracoes(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarConfiguracoes(codigoEmpresa);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return new List<ObjetoValor.Terminais>();
            }
        }
    }
}
