/*
 * Per-company reference tables (teams, service types, service subtypes and fiscal types) are
 * served from `_cache` with a read-or-load pattern. Each method builds a company-specific key
 * through `GerarChaveCache` and reads a dictionary keyed by `CodigoGrupo`. On a miss, it loads the
 * table with the matching `Carregar` method, caches it as a dictionary and returns the loaded
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.Especificacao;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        public IEnumerable<Equipe> CarregarEquipesEmCache(int codigoEmpresa)
        {
            // A miss is detected only by null, so a cached empty dictionary counts as a hit and
            // yields an empty list.
            var equipes = _cache.Carregar<Dictionary<int, Equipe>>(GerarChaveCache.GetChaveEquipesCodigoGrupo(codigoEmpresa));
            if (equipes == null)
            {
                var listaEquipes = CarregarEquipes(codigoEmpresa);

                // `ToDictionary` throws if two teams share a `CodigoGrupo`. In that case nothing
                // is cached and the exception propagates to the caller.
                _cache.Adicionar(GerarChaveCache.GetChaveEquipesCodigoGrupo(codigoEmpresa), listaEquipes.ToDictionary(c => c.CodigoGrupo, d => d));

                // On a miss the loaded sequence itself is returned, not the dictionary's values.
                return listaEquipes;
            }
            // On a hit the values are copied into a new list, so callers get a separate list
            // rather than the cached dictionary.
            return equipes.Values.ToList();
        }

        public IEnumerable<TipoServico> CarregarTiposServicosEmCache(int codigoEmpresa)
        {
            var tiposServicos = _cache.Carregar<Dictionary<int, TipoServico>>(GerarChaveCache.GetChaveTiposServicosCodigoGrupo(codigoEmpresa));
            if (tiposServicos == null)
            {
                var tipos = CarregarTiposServicos(codigoEmpresa);

                _cache.Adicionar(GerarChaveCache.GetChaveTiposServicosCodigoGrupo(codigoEmpresa), tipos.ToDictionary(c => c.CodigoGrupo, d => d));

                return tipos;
            }
            return tiposServicos.Values.ToList();
        }

        public IEnumerable<SubTipoServico> CarregarSubTiposServicosEmCache(int codigoEmpresa)
        {
            var subTiposServicos = _cache.Carregar<Dictionary<int, SubTipoServico>>(GerarChaveCache.GetChaveSubTiposServicosCodigoGrupo(codigoEmpresa));
            if (subTiposServicos == null)
            {
                var listaSubTiposServicos = CarregarSubTiposServicos(codigoEmpresa);

                _cache.Adicionar(GerarChaveCache.GetChaveSubTiposServicosCodigoGrupo(codigoEmpresa), listaSubTiposServicos.ToDictionary(c => c.CodigoGrupo, d => d));

                return listaSubTiposServicos;
            }
            return subTiposServicos.Values.ToList();
        }
        /// <summary>
        /// Fiscal types follow the same read-or-load steps, under the key from
        /// `GetChaveTiposFiscaisServicosCodigoGrupo`.
        /// </summary>
        public IEnumerable<TipoFiscal> CarregarTiposFiscaisEmCache(int codigoEmpresa)
        {
            var tiposServicos = _cache.Carregar<Dictionary<int, TipoFiscal>>(GerarChaveCache.GetChaveTiposFiscaisServicosCodigoGrupo(codigoEmpresa));
            if (tiposServicos == null)
            {
                var tipos = CarregarTiposFiscais(codigoEmpresa);

                _cache.Adicionar(GerarChaveCache.GetChaveTiposFiscaisServicosCodigoGrupo(codigoEmpresa), tipos.ToDictionary(c => c.CodigoGrupo, d => d));

                return tipos;
            }
            return tiposServicos.Values.ToList();
        }
    }
}
