/*
 * Loads per-company reference tables from the data service `_servico` and keeps them in `_cache`
 * as dictionaries keyed by each item's CodigoGrupo. These include fiscais, macro-setores, regiões,
 * setores, bairros, equipes, service types and subtypes, and fiscal types.
 * AtualizarCacheDemandaTarefa fills the cache eagerly for each configured company, while the
 * EmCache methods fill it lazily, one table at a time, on a miss. Both paths build keys with the
 * same GerarChaveCache helpers, so either one can populate what the readers later find. The
 * Carregar methods declared here call the service directly and never read the cache.
 */
namespace Dominio.DemandaTarefa.Servicos.Dados
{
    using Contexto.DemandaTarefa.Entidades;
    using Dominio.DemandaTarefa.Contratos.Dados;
    using Dominio.DemandaTarefa.Enumeradores;
    using Dominio.DemandaTarefa.Especificacao;
    using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        #region Public Methods

        /// <summary>
        /// Walks the companies returned by CarregarEmpresas and skips any for which
        /// TemConfiguracaoEmpresa is false. For the rest, each table is loaded and, when not null,
        /// stored under its company-specific key. A null result leaves that key unwritten by this
        /// pass. ToDictionary throws on a repeated CodigoGrupo, which stops the method there, so
        /// later tables and companies are not refreshed.
        /// </summary>
        public void AtualizarCacheDemandaTarefa()
        {
            var empresas = this.CarregarEmpresas();

            foreach (var empresa in empresas)
            {
                if (this.TemConfiguracaoEmpresa(empresa.Codigo))
                {
                    var fiscais = this.CarregarFiscais(empresa.Codigo);
                    if (fiscais != null)
                        _cache.Adicionar(GerarChaveCache.GetChaveFiscaisCodigoGrupo(empresa.Codigo), fiscais.ToDictionary(c => c.CodigoGrupo, d => d));

                    var macro = this.CarregarMacroSetores(empresa.Codigo);
                    if (macro != null)
                        _cache.Adicionar(GerarChaveCache.GetChaveMacroSetoresCodigoGrupo(empresa.Codigo), macro.ToDictionary(c => c.CodigoGrupo, d => d));

                    var regioes = this.CarregarRegioes(empresa.Codigo);
                    if (regioes != null)
                        _cache.Adicionar(GerarChaveCache.GetChaveRegioesCodigoGrupo(empresa.Codigo), regioes.ToDictionary(c => c.CodigoGrupo, d => d));

                    var setores = this.CarregarSetores(empresa.Codigo);
                    if (setores != null)
                        _cache.Adicionar(GerarChaveCache.GetChaveSetoresCodigoGrupo(empresa.Codigo), setores.ToDictionary(c => c.CodigoGrupo, d => d));

                    var bairros = this.CarregarBairros(empresa.Codigo);
                    if (bairros != null)
                        _cache.Adicionar(GerarChaveCache.GetChaveBairrosCodigoGrupo(empresa.Codigo), bairros.ToDictionary(c => c.CodigoGrupo, d => d));

                    var equipes = this.CarregarEquipes(empresa.Codigo);
                    if (equipes != null)
                        _cache.Adicionar(GerarChaveCache.GetChaveEquipesCodigoGrupo(empresa.Codigo), equipes.ToDictionary(c => c.CodigoGrupo, d => d));

                    var tipoServico = this.CarregarTiposServicos(empresa.Codigo);
                    if (tipoServico != null)
                        _cache.Adicionar(GerarChaveCache.GetChaveTiposServicosCodigoGrupo(empresa.Codigo), tipoServico.ToDictionary(c => c.CodigoGrupo, d => d));

                    var subtipoServico = this.CarregarSubTiposServicos(empresa.Codigo);
                    if (subtipoServico != null)
                        _cache.Adicionar(GerarChaveCache.GetChaveSubTiposServicosCodigoGrupo(empresa.Codigo), subtipoServico.ToDictionary(c => c.CodigoGrupo, d => d));

                    var tipoFiscal = this.CarregarTiposFiscais(empresa.Codigo);
                    if (tipoFiscal != null)
                        _cache.Adicionar(GerarChaveCache.GetChaveTiposFiscaisServicosCodigoGrupo(empresa.Codigo), tipoFiscal.ToDictionary(c => c.CodigoGrupo, d => d));

                    // Medidas and colaboradores use the same null check and CodigoGrupo keying as
                    // the tables above.
                    var medidas = this.CarregarMedidas(empresa.Codigo);
                    if (medidas != null)
                        _cache.Adicionar(GerarChaveCache.GetChaveMedidasCodigoGrupo(empresa.Codigo), medidas.ToDictionary(c => c.CodigoGrupo, d => d));

                    var colaboradores = this.CarregarColaborador(empresa.Codigo);
                    if (colaboradores != null)
                        _cache.Adicionar(GerarChaveCache.GetChaveColaboradorCodigoGrupo(empresa.Codigo),colaboradores.ToDictionary(c => c.CodigoGrupo, d => d));

                }
            }
        }

        /// <summary>
        /// Fiscais come from the user-by-company query rather than the generic vertical-table
        /// loader used by the methods below. They are still cached with the same CodigoGrupo
        /// keying.
        /// </summary>
        public IEnumerable<Fiscal> CarregarFiscais(int codigoEmpresa)
        {
            return _servico.CarregarUsuarioPorEmpresa(codigoEmpresa);
        }

        /// <summary>
        /// Each vertical-table loader differs only in the entity type and the TabelasDemandaTarefa
        /// value. All of them pass the literal "Codigo" as the third argument, so changing it for
        /// one table means changing only that call.
        /// </summary>
        public IEnumerable<MacroSetor> CarregarMacroSetores(int codigoEmpresa)
        {
            return _servico.CarregarTabelaVertical<MacroSetor>(codigoEmpresa, TabelasDemandaTarefa.MacroSetor, "Codigo");
        }

        public IEnumerable<Regiao> CarregarRegioes(int codigoEmpresa)
        {
            return _servico.CarregarTabelaVertical<Regiao>(codigoEmpresa, TabelasDemandaTarefa.Regiao, "Codigo");
        }

        public IEnumerable<Setor> CarregarSetores(int codigoEmpresa)
        {
            return _servico.CarregarTabelaVertical<Setor>(codigoEmpresa, TabelasDemandaTarefa.Setor, "Codigo");
        }

        public IEnumerable<Bairro> CarregarBairros(int codigoEmpresa)
        {
            return _servico.CarregarTabelaVertical<Bairro>(codigoEmpresa, TabelasDemandaTarefa.Bairro, "Codigo");
        }

        public IEnumerable<Equipe> CarregarEquipes(int codigoEmpresa) 
        {
            return _servico.CarregarTabelaVertical<Equipe>(codigoEmpresa, TabelasDemandaTarefa.Equipe, "Codigo");
        }

        public IEnumerable<TipoServico> CarregarTiposServicos(int codigoEmpresa) 
        { 
             return _servico.CarregarTabelaVertical<TipoServico>(codigoEmpresa, TabelasDemandaTarefa.TipoServico, "Codigo");
        }

        public IEnumerable<SubTipoServico> CarregarSubTiposServicos(int codigoEmpresa) 
        {
            return _servico.CarregarTabelaVertical<SubTipoServico>(codigoEmpresa, TabelasDemandaTarefa.SubTipoServico, "Codigo");
        }

        public IEnumerable<TipoFiscal> CarregarTiposFiscais(int codigoEmpresa) 
        {
            return _servico.CarregarTabelaVertical<TipoFiscal>(codigoEmpresa, TabelasDemandaTarefa.TipoFiscal, "Codigo");
        }

        /// <summary>
        /// Read-through accessor. On a hit it returns a new list built from the cached dictionary's
        /// values, so adding or removing items in the returned list does not change the cache. On a
        /// miss it loads from the service, stores the dictionary and returns the loaded sequence as
        /// is.
        /// </summary>
        public IEnumerable<Fiscal> CarregarFiscaisEmCache(int codigoEmpresa)
        {
            var cacheUsuarios = _cache.Carregar<Dictionary<int, Fiscal>>(GerarChaveCache.GetChaveFiscaisCodigoGrupo(codigoEmpresa));

            // A miss is detected only by a null result from _cache.Carregar. The key matches the
            // one AtualizarCacheDemandaTarefa writes for fiscais, so an earlier refresh makes this
            // a hit.
            if (cacheUsuarios == null)
            {
                var lista = this.CarregarFiscais(codigoEmpresa);
                _cache.Adicionar(GerarChaveCache.GetChaveFiscaisCodigoGrupo(codigoEmpresa), lista.ToDictionary(c => c.CodigoGrupo, d => d));
                // On a miss the caller gets the service result in its own order. On a hit the
                // items come from the dictionary's Values, whose enumeration order is not
                // guaranteed to match the load order.
                return lista;
            }
            else
                return cacheUsuarios.Values.ToList();
        }

        /// <summary>
        /// Same read-through pattern as CarregarFiscaisEmCache, using the company's macro-setor key
        /// and the CarregarMacroSetores loader.
        /// </summary>
        public IEnumerable<MacroSetor> CarregarMacroSetoresEmCache(int codigoEmpresa)
        {
            var cacheUsuarios = _cache.Carregar<Dictionary<int, MacroSetor>>(GerarChaveCache.GetChaveMacroSetoresCodigoGrupo(codigoEmpresa));

            if (cacheUsuarios == null)
            {
                var lista = this.CarregarMacroSetores(codigoEmpresa);
                _cache.Adicionar(GerarChaveCache.GetChaveMacroSetoresCodigoGrupo(codigoEmpresa), lista.ToDictionary(c => c.CodigoGrupo, d => d));
                return lista;
            }
            else
                return cacheUsuarios.Values.ToList();
        }

        /// <summary>
        /// Same read-through pattern for regiões. Because the key is shared with the eager refresh,
        /// a refresh and a lazy miss write the same entry.
        /// </summary>
        public IEnumerable<Regiao> CarregarRegioesEmCache(int codigoEmpresa)
        {
            var cacheUsuarios = _cache.Carregar<Dictionary<int, Regiao>>(GerarChaveCache.GetChaveRegioesCodigoGrupo(codigoEmpresa));

            if (cacheUsuarios == null)
            {
                var lista = this.CarregarRegioes(codigoEmpresa);
                _cache.Adicionar(GerarChaveCache.GetChaveRegioesCodigoGrupo(codigoEmpresa), lista.ToDictionary(c => c.CodigoGrupo, d => d));
                return lista;
            }
            else
                return cacheUsuarios.Values.ToList();
        }

        /// <summary>
        /// Same read-through pattern for setores: a hit returns a fresh list of the cached values,
        /// and a miss loads, stores and returns the service result.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresEmCache(int codigoEmpresa)
        {
                var cacheUsuarios = _cache.Carregar<Dictionary<int, Setor>>(GerarChaveCache.GetChaveSetoresCodigoGrupo(codigoEmpresa));

            if (cacheUsuarios == null)
            {
                var lista = this.CarregarSetores(codigoEmpresa);
                _cache.Adicionar(GerarChaveCache.GetChaveSetoresCodigoGrupo(codigoEmpresa), lista.ToDictionary(c => c.CodigoGrupo, d => d));
                return lista;
            }
            else
                return cacheUsuarios.Values.ToList();

        }

        /// <summary>
        /// Same read-through pattern for bairros. As elsewhere, a repeated CodigoGrupo in the
        /// loaded data makes ToDictionary throw before anything is stored.
        /// </summary>
        public IEnumerable<Bairro> CarregarBairrosEmCache(int codigoEmpresa)
        {
                var cacheUsuarios = _cache.Carregar<Dictionary<int, Bairro>>(GerarChaveCache.GetChaveBairrosCodigoGrupo(codigoEmpresa));

            if (cacheUsuarios == null)
            {
                var lista = this.CarregarBairros(codigoEmpresa);
                _cache.Adicionar(GerarChaveCache.GetChaveBairrosCodigoGrupo(codigoEmpresa), lista.ToDictionary(c => c.CodigoGrupo, d => d));
                return lista;
            }
            else
                return cacheUsuarios.Values.ToList();

        }

        #endregion
    }
}
