/*
 * Builds the lookup data a user sees on screen: it reads reference tables through a per-company
 * cache, then filters and shapes them by the user's access levels. CarregarDadosDeApoioV2 first
 * puts typed lists into DadosApoioV2 and fills in their links to subtypes and service types. It
 * then swaps those lists for anonymous projections. The cache helpers share one pattern: on a
 * miss, load from _servico and store a dictionary keyed by CodigoGrupo; on a hit, return a new
 * list of the dictionary's values. Collaborator lookups go through the same cache, while the
 * report queries pass straight to _servico.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InfraEstrutura;
using InfraEstrutura.Geral.Helper;
using Dominio.DemandaTarefa.ObjetoValor.v2;
using Dominio.DemandaTarefa.Enumeradores;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using Dominio.DemandaTarefa.Especificacao;
using Dominio.DemandaTarefa.ObjetoValor;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        #region CarregarDadosDeApoioV2

        /// <summary>
        /// Gathers the access levels and every cached table for one user and company, and returns
        /// them as one object of selectable codes and descriptions.
        /// </summary>
        public DadosApoioV2 CarregarDadosDeApoioV2(int codigoEmpresa, int codigoUsuario)
        {
            var niveisAcesso = _servico.CarregarNivelAcesso(codigoEmpresa, codigoUsuario);

            var macroSetores = CarregarMacroSetoresEmCache(codigoEmpresa);

            var regioes = CarregarRegioesEmCache(codigoEmpresa);

            var setores = CarregarSetoresEmCache(codigoEmpresa);

            var bairros = CarregarBairrosEmCache(codigoEmpresa);

            var tiposServicos = CarregarTiposServicosEmCache(codigoEmpresa);

            var equipes = CarregarEquipesEmCache(codigoEmpresa);

            // copies: the service types set on them below stay out of the cached units
            var medidas = CarregarMedidasEmCache(codigoEmpresa).Select(m => new Medidas { CodigoGrupo = m.CodigoGrupo, Descricao = m.Descricao, Codigo = m.Codigo });

            // Each location list keeps only the groups whose code appears in the matching column
            // of some access-level row. These Where/Select chains are deferred, so they run only
            // when the result is enumerated. TipoServico and Medidas are made into lists here
            // because the loops below cast them back and set properties on their items.
            var dadosApoio = new DadosApoioV2()
            {
                MacroSetor = macroSetores
                    .Where(p => niveisAcesso.Any(q => q.CodigoMacroSetor == p.CodigoGrupo))
                    .Select(m => new { Codigo = m.CodigoGrupo, Descricao = m.Descricao }),
                Regiao = regioes
                    .Where(p => niveisAcesso.Any(q => q.CodigoRegiao == p.CodigoGrupo))
                    .Select(m => new { Codigo = m.CodigoGrupo, Descricao = m.Descricao }),
                Setor = setores
                    .Where(p => niveisAcesso.Any(q => q.CodigoSetor == p.CodigoGrupo))
                    .Select(m => new { Codigo = m.CodigoGrupo, Descricao = m.Descricao }),
                Bairro = bairros
                    .Where(p => niveisAcesso.Any(q => q.CodigoBairro == p.CodigoGrupo))
                    .Select(m => new { Codigo = m.CodigoGrupo, Descricao = m.Descricao }),
                TipoServico = tiposServicos.ToList(),
                Equipe = equipes
                    .Select(m => new { Codigo = m.CodigoGrupo, Descricao = m.Descricao }),
                BairroEquipe = niveisAcesso
                    .GroupBy(x => new { Codigo = x.CodigoBairro, x.CodigoEquipe })
                    .Where(p => p.Key.CodigoEquipe > 0)
                    .Select(m => new { Codigo = m.Key.Codigo, CodigoEquipe = m.Key.CodigoEquipe }),
                Medidas = medidas.ToList()
            };

            // Keeps one access-level row per distinct macro-sector, region, sector and
            // neighborhood combination, so rows that differ only by team collapse into the first
            // one.
            dadosApoio.HierarquiaBairros = niveisAcesso.GroupBy(p => new { p.CodigoMacroSetor, p.CodigoRegiao, p.CodigoSetor, p.CodigoBairro })
                .Select(m => m.FirstOrDefault());

            // The cast relies on the List<TipoServico> stored a few lines above.
            var tipos = (IEnumerable<TipoServico>)dadosApoio.TipoServico;

            // Runs one subtype lookup per service type.
            foreach (TipoServico tipo in tipos)
            {
                IEnumerable<SubTipoServico> subtiposServicos = CarregarVinculacao_TipoServico_SubTipoServico(codigoEmpresa, tipo.CodigoGrupo);
                tipo.SubTipoServico = subtiposServicos;
            }

            var medida = (IEnumerable<Medidas>)dadosApoio.Medidas;
            // Enumerates the list made by ToList, so the TiposServicos set on each copy stay on
            // it. Re-enumerating the deferred Select would build fresh copies without them.
            foreach (Medidas medidaServico in medida)
            {
                IEnumerable<TipoServico> tiposServicosMedida = CarregarVinculacao_Medida_TipoServico(codigoEmpresa, medidaServico.CodigoGrupo);

                // Maps each linked service type code to its subtype codes, for example type 4 with
                // subtypes 10 and 11 gives 4 → [10, 11].
                Dictionary<long, long[]> collectionTiposServicoMedida = new Dictionary<long, long[]>();

                foreach (TipoServico tipoServico in tiposServicosMedida)
                {
                    // A duplicate type code makes Add throw, and so does a failed subtype load.
                    // Either way the error and both objects are logged as JSON, that pair is
                    // skipped, and the rest of the measure is still processed.
                    try
                    {
                        collectionTiposServicoMedida.Add(tipoServico.CodigoGrupo,
                            CarregarVinculacao_TipoServico_SubTipoServico(codigoEmpresa, tipoServico.CodigoGrupo).Select(x => (long)x.CodigoGrupo).ToArray());
                    }
                    catch (Exception error)
                    {
                        InfraEstrutura.Logger.Error(error);
                        InfraEstrutura.Logger.Info("Medida: " + medidaServico.ToJson() + ". Tipo Serviço: " + tipoServico.ToJson());
                    }
                }

                medidaServico.TiposServicos = collectionTiposServicoMedida;
            }


            // Replaces the typed lists with code/description shapes built over the same items, so
            // the subtypes and TiposServicos set above appear in the result.
            dadosApoio.TipoServico = tipos.Select(x => new { Codigo = x.CodigoGrupo, Descricao = x.Descricao, SubTipoServico = x.SubTipoServico.Select(s => new { Codigo = s.CodigoGrupo, Descricao = s.Descricao }) });
            dadosApoio.Medidas = medida.Select(x => new
            {
                Codigo = x.CodigoGrupo,
                Descricao = x.Descricao,
                TiposServicos = x.TiposServicos
            });

            return dadosApoio;
        }

        #endregion CarregarDadosDeApoioV2

        #region CarregarMedidasEmCache

        /// <summary>
        /// Returns the company's measures, reading the cache first and loading and storing them
        /// only on a miss.
        /// </summary>
        public IEnumerable<Medidas> CarregarMedidasEmCache(int codigoEmpresa)
        {
            Dictionary<int, Medidas> cacheMedidas = _cache.Carregar<Dictionary<int, Medidas>>(GerarChaveCache.GetChaveMedidasCodigoGrupo(codigoEmpresa));

            if (cacheMedidas == null)
            {
                // ToDictionary throws if two loaded measures share a CodigoGrupo, and then nothing
                // is stored in the cache.
                IEnumerable<Medidas> medidas = CarregarMedidas(codigoEmpresa);
                // The list returned on a miss is the same one used to build the cached dictionary:
                // a change to its items reaches whatever shares those instances.
                _cache.Adicionar(GerarChaveCache.GetChaveMedidasCodigoGrupo(codigoEmpresa), medidas.ToDictionary(c => c.CodigoGrupo, d => d));

                return medidas;
            }
            else
                return cacheMedidas.Values.ToList();
        }

        #endregion CarregarMedidasEmCache

        #region CarregarMedidas

        public IEnumerable<Medidas> CarregarMedidas(int codigoEmpresa)
        {
            // Reads the measures from the UnidadeMedida vertical table.
            return _servico.CarregarTabelaVertical<Medidas>(codigoEmpresa, TabelasDemandaTarefa.UnidadeMedida, "Codigo");
        }

        #endregion CarregarMedidas

        #region CarregarVinculacao_Medida_TipoServico
        /// <summary>
        /// Returns the cached service types linked to the given measure. When the link lookup
        /// returns null, an empty list is returned instead.
        /// </summary>
        private IEnumerable<TipoServico> CarregarVinculacao_Medida_TipoServico(int codigoEmpresa, int codigoGrupoPai)
        {
            IEnumerable<int> vinculacao = _servico.CarregarVinculacao(codigoEmpresa, codigoGrupoPai, VinculacaoDemandaTarefa.Medida_TipoServico);

            if (vinculacao != null)
            {
                IEnumerable<TipoServico> tiposServicos = CarregarTiposServicosEmCache(codigoEmpresa);
                // Deferred filter: Contains is checked against the link codes for each service
                // type when the result is enumerated.
                return tiposServicos.Where(x => vinculacao.Contains(x.CodigoGrupo));
            }
            else
                return new List<TipoServico>();
        }

        #endregion CarregarVinculacao_Medida_TipoServico

        #region CarregarColaboradorPorMatricula
        /// <summary>
        /// Scans the cached collaborators for the first one whose Matricula, as text, equals the
        /// given string exactly. It returns that collaborator's name, or an empty string when none
        /// match.
        /// </summary>
        public string CarregarColaboradorPorMatricula(string matricula, int codigoEmpresa)
        {
            IEnumerable<Colaborador> cacheColaborador = CarregarColaboradorEmCache(codigoEmpresa);
            Colaborador collection = cacheColaborador.FirstOrDefault(x => x.Matricula.ToString().Equals(matricula));

            return collection != null ? collection.Nome : string.Empty;
        }
        #endregion CarregarColaboradorPorMatricula

        #region CarregarColaboradorEmCache
        /// <summary>
        /// Same cache pattern as CarregarMedidasEmCache, keyed by collaborator CodigoGrupo.
        /// </summary>
        public IEnumerable<Colaborador> CarregarColaboradorEmCache(int codigoEmpresa)
        {
            Dictionary<int, Colaborador> cacheColaborador = _cache.Carregar<Dictionary<int, Colaborador>>(GerarChaveCache.GetChaveColaboradorCodigoGrupo(codigoEmpresa));

            if (cacheColaborador == null)
            {
                IEnumerable<Colaborador> colaborador = CarregarColaborador(codigoEmpresa);
                _cache.Adicionar(GerarChaveCache.GetChaveColaboradorCodigoGrupo(codigoEmpresa), colaborador.ToDictionary(c => c.CodigoGrupo, d => d));

                return colaborador;
            }
            else
                return cacheColaborador.Values.ToList();
        }
        #endregion CarregarColaboradorEmCache

        #region CarregarColaborador
        private IEnumerable<Colaborador> CarregarColaborador(int codigoEmpresa)
        {
            return _servico.CarregarTabelaVerticalColaborador(codigoEmpresa);
        }
        #endregion CarregarColaborador

        #region CarregarColaboradoresDemanda
        /// <summary>
        /// Not cached: each call goes to _servico.
        /// </summary>
        public IEnumerable<ColaboradoresRelatorioDemanda> CarregarColaboradoresDemanda(int codigoDemanda)
        {
            return _servico.CarregarColaboradoresDemanda(codigoDemanda);
        }
        #endregion CarregarColaboradoresDemanda

        #region CarregarVinculacao_TipoServico_Medidas
        /// <summary>
        /// Returns the measures linked to service type codigoGrupoPai. Every measure's
        /// TiposServicos is rebuilt first, and only its keys are filled in.
        /// </summary>
        public IEnumerable<Medidas> CarregarVinculacao_TipoServico_Medidas(int codigoEmpresa, int codigoGrupoPai)
        {
            IEnumerable<Medidas> Medidas = CarregarMedidasEmCache(codigoEmpresa);

            // The measures are not copied here, unlike in CarregarDadosDeApoioV2, so TiposServicos
            // is set on the instances CarregarMedidasEmCache returned.
            foreach (var medida in Medidas)
            {
                IEnumerable<TipoServico> tiposServicosMedida = CarregarVinculacao_Medida_TipoServico(codigoEmpresa, medida.CodigoGrupo);

                Dictionary<long, long[]> collectionTiposServicoMedida = new Dictionary<long, long[]>();

                foreach (TipoServico item in tiposServicosMedida)
                    collectionTiposServicoMedida.Add(item.CodigoGrupo, null);

                medida.TiposServicos = collectionTiposServicoMedida;
            }


            // For example, if measure 7 is linked to types 3 and 5, it is returned for
            // codigoGrupoPai 5 but not for 6.
            return Medidas.Where(x => x.TiposServicos.Keys.Contains(codigoGrupoPai));
        }
        #endregion CarregarVinculacao_TipoServico_Medidas

        /// <summary>
        /// Not cached: each call passes the task and company straight to _servico.
        /// </summary>
        public IEnumerable<ColaboradoresRelatorioTarefa> CarregarColaboradoresTarefa(int codigoTarefa, int codigoEmpresa)
        {
            return _servico.CarregarColaboradoresTarefa(codigoTarefa, codigoEmpresa);
        }
    }
}
