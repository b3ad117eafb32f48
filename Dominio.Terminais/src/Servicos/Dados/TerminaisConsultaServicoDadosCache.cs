/*
 * Wraps another implementation of the same terminal query contract and forwards every query to it
 * unchanged, except the terminal list, which it serves from a shared cache. CarregarTerminais
 * looks in the cache under a per-company key and, on a miss, asks the wrapped service, stores the
 * result as a dictionary keyed by CodigoGrupo and returns it. Later calls for the same company
 * rebuild a list from the cached dictionary without reaching the wrapped service. Disposing this
 * object disposes the wrapped service as well.
 */
using System.Collections.Generic;
using System.Linq;

using Dominio.Terminais.Contratos.Dados;
using Dominio.Terminais.ObjetoValor;
using Contexto.Terminais.Entidades;

using InfraEstrutura.Geral;
using Dominio.Terminais.ObjetoValor.PainelFinal;
using Dominio.Terminais.Especificacao;

namespace Dominio.Terminais.Servicos.Dados
{
    /// <summary>
    /// Since it implements the same interface it wraps, callers can be handed this object in place
    /// of the inner service without any change on their side.
    /// </summary>
    public class TerminaisConsultaServicoDadosCache : ITerminaisConsultaServicoDados
    {
        /// <summary>
        /// Cache store used only by CarregarTerminais; entries are added here but never removed or
        /// replaced by this class.
        /// </summary>
        readonly ICache _cache;
        /// <summary>
        /// Inner service that does the real loading; this object owns it and disposes it in
        /// Dispose(true).
        /// </summary>
        readonly ITerminaisConsultaServicoDados _servico;

        /// <summary>
        /// Neither argument is checked, so a null service or cache only fails on the first call
        /// that uses it.
        /// </summary>
        public TerminaisConsultaServicoDadosCache(ITerminaisConsultaServicoDados servico, ICache cache)
        {
            _servico = servico;
            _cache = cache;
        }

        /// <summary>
        /// Runs only if Dispose was never called; Dispose(false) releases nothing, because the
        /// wrapped service may already have been finalized.
        /// </summary>
        ~TerminaisConsultaServicoDadosCache()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running later, since the wrapped service has already been
            // released.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Subclasses can override this to release their own resources; when disposing is false,
        /// nothing is touched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                _servico.Dispose();
        }

        /// <summary>
        /// Plain pass-through: device data is not cached and always comes from the wrapped service.
        /// </summary>
        public DispositivoGrid CarregarDispositivos(int codigoEmpresa)
        {
            return _servico.CarregarDispositivos(codigoEmpresa);
        }

        public IEnumerable<PainelAdministrativo> CarregarPaineis(int codEmpresa)
        {
            return _servico.CarregarPaineis(codEmpresa);
        }

        public IEnumerable<Template> CarregarTemplates(int codigoEmpresa)
        {
            return _servico.CarregarTemplates(codigoEmpresa);
        }

        /// <summary>
        /// Only method with caching; the result for a company is stored once and reused by every
        /// later call for that company.
        /// </summary>
        public IEnumerable<Dominio.Terminais.ObjetoValor.Terminais> CarregarTerminais(int codigoEmpresa)
        {
            // The key depends only on codigoEmpresa, so each company has its own entry and one
            // company's data never answers another's.
            var dic = _cache.Carregar<Dictionary<int, Dominio.Terminais.ObjetoValor.Terminais>>(GerarChaveCache.GetChaveTerminais(codigoEmpresa));
            // A null from the cache is treated as a miss.
            if (dic == null)
            {
                var lst = _servico.CarregarTerminais(codigoEmpresa);
                // A null result is not stored, so the next call for that company goes to the
                // wrapped service again.
                if (lst != null)
                    _cache.Adicionar(GerarChaveCache.GetChaveTerminais(codigoEmpresa), lst.ToDictionary(i => i.CodigoGrupo, i => i));
                // On a miss the caller gets the wrapped service's own result, not the dictionary
                // that was just stored.
                return lst;
            }
            else
                return dic.Values.ToList();
        }

        public IEnumerable<DispositivoEdicao> CarregarTodosDispositivos(int codigoEmpresa)
        {
            return _servico.CarregarTodosDispositivos(codigoEmpresa);
        }

        public IEnumerable<LinhaTerminal> CarregarLinhasTerminais(int codigoEmpresa, string terminal)
        {
            return _servico.CarregarLinhasTerminais(codigoEmpresa, terminal);
        }

        public DispositivoEdicao CarregarDispositivoPorCodigo(int codigoDispositivo)
        {
            return _servico.CarregarDispositivoPorCodigo(codigoDispositivo);
        }

        public PainelAdministrativo CarregarPainelPorCodigo(int codigoPainel)
        {
            return _servico.CarregarPainelPorCodigo(codigoPainel);
        }

        public int CarregarTotalPaineis(int codigoEmpresa)
        {
            return _servico.CarregarTotalPaineis(codigoEmpresa);
        }

        /// <summary>
        /// Paging and sort arguments (take, skip, typeOrder, asc) are passed through unchanged; no
        /// result is cached.
        /// </summary>
        public IEnumerable<DispositivoEdicao> CarregarDispositivosInstalador(int codigoEmpresa, string codigoLocal, int take, int skip, string typeOrder, bool asc)
        {
            return _servico.CarregarDispositivosInstalador(codigoEmpresa, codigoLocal, take, skip, typeOrder, asc);
        }

        public IEnumerable<DispositivoEdicao> CarregarDispositivosInstalador(int codigoEmpresa, string codigoLocal)
        {
            return _servico.CarregarDispositivosInstalador(codigoEmpresa, codigoLocal);
        }

        public int CarregarTotalDispositivosInstalador(int codigoEmpresa, string codigoLocal)
        {
            return _servico.CarregarTotalDispositivosInstalador(codigoEmpresa, codigoLocal);
        }

        /// <summary>
        /// Returns the same element type as CarregarTerminais but is not cached, so each call
        /// reaches the wrapped service.
        /// </summary>
        public IEnumerable<Dominio.Terminais.ObjetoValor.Terminais> CarregarLocaisInstalador(int codigoEmpresa)
        {
            return _servico.CarregarLocaisInstalador(codigoEmpresa);
        }

        public IEnumerable<string> CarregarCodigosTerminaisAtivacaoDesativacaoDispositivoPainel(int codigoDispositivo, bool ativacao)
        {
            return _servico.CarregarCodigosTerminaisAtivacaoDesativacaoDispositivoPainel(codigoDispositivo, ativacao);
        }

        public ConfiguracaoColunas CarregarConfiguracaoColunasPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoColunasPorCodigoPainel(codigoPainel);
        }

        public PainelTemplate ConsultaConfiguracoesPainel(int codigoPainel)
        {
            return _servico.ConsultaConfiguracoesPainel(codigoPainel);
        }

        public ConfiguracaoEmpresa CarregarConfiguracaoEmpresaPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoEmpresaPorCodigoPainel(codigoPainel);
        }

        public ConfiguracaoVisualizacao CarregarConfiguracaoVisualizacaoPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoVisualizacaoPorCodigoPainel(codigoPainel);
        }

        public IEnumerable<ConfiguracaoPlataforma> CarregarConfiguracaoPlataformaPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoPlataformaPorCodigoPainel(codigoPainel);
        }

        public ConfiguracaoRodaPe CarregarConfiguracaoRodaPePorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoRodaPePorCodigoPainel(codigoPainel);
        }

        public ConfiguracaoLayout CarregarConfiguracaoLayoutPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoLayoutPorCodigoPainel(codigoPainel);
        }

        public List<LinhaPlataforma> CarregarPlataformas()
        {
            return _servico.CarregarPlataformas();
        }

        /// <summary>
        /// Image bytes are passed straight through from the wrapped service with no caching.
        /// </summary>
        public byte[] CarregarImagemEmpresaConfig(int codigoPainel)
        {
            return _servico.CarregarImagemEmpresaConfig(codigoPainel);
        }

        public byte[] CarregarImagemTipoVeiculo(int codigoTipoVeiculo, int codigoEmpresa)
        {
            return _servico.CarregarImagemTipoVeiculo(codigoTipoVeiculo, codigoEmpresa);
        }

        public byte[] CarregarImagemRodaPe(int img, int codigoPainel)
        {
            return _servico.CarregarImagemRodaPe(img, codigoPainel);
        }

        public List<PainelLinha> CarregarLinhasPainel(int codigoPainel)
        {
            return _servico.CarregarLinhasPainel(codigoPainel);
        }

        public byte[] CarregarImagemTipoVeiculoPainel(int codigoTipoVeiculo, int codigoPainel)
        {
            return _servico.CarregarImagemTipoVeiculoPainel(codigoTipoVeiculo, codigoPainel);
        }

        public string CarregarIdentificadorPainelPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarIdentificadorPainelPorCodigoPainel(codigoPainel);
        }

        public IEnumerable<Dominio.Terminais.ObjetoValor.Terminais> CarregarConfiguracoes(int codigoEmpresa)
        {
            return _servico.CarregarConfiguracoes(codigoEmpresa);
        }


        /// <summary>
        /// Paged overload of CarregarDispositivos; like the unpaged one, it is a direct
        /// pass-through.
        /// </summary>
        public DispositivoGrid CarregarDispositivos(int codigoEmpresa, int take, int skip, string typeOrder, bool asc)
        {
            return _servico.CarregarDispositivos(codigoEmpresa, take, skip, typeOrder, asc);
        }

        public IEnumerable<PainelAdministrativo> CarregarPaineis(int codEmpresa, int take, int skip, string typeOrder, bool asc)
        {
            return _servico.CarregarPaineis(codEmpresa, take, skip, typeOrder, asc);
        }
    }
}
