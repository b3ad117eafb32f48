/*
 * Supplies the filter lists used by reports: macro sectors, regions, sectors, neighbourhoods,
 * teams, service types with subtypes, channels, note types, doc origins, tracking channels,
 * situations and measures. Most methods build a key from a fixed prefix, a literal {0} placeholder
 * and the filter codes joined by dots. They hand that key and a loader lambda, which calls one of
 * the ...NaoCache methods, to ServicoCache.Default.ObterCacheDb, then map the cached tuples into
 * value objects. The Resumido methods skip the cache and call the loader directly on every call.
 * RetornarDescricaoMacroSetorRegiaoSetorBairro fetches the user's access levels from the client
 * and narrows the unfiltered cached lists to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Excecoes;
using Core.Extensoes;
using Core.Servico;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using Dominio.DemandaTarefa.ObjetoValor.ControleAcesso;
using InfraEstrutura.Geral;
using Contexto.DemandaTarefa.ObjetoValor.ControleAcesso;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, IDisposable
    {

        #region T
        /// <summary>
        /// Retorna Tabela Dinamica Macro Setor - Util Para Relatorios
        /// </summary>
        public IEnumerable<MacroSetor> ObterTabelaDinamicaMacroSetor(
            ICacheServico cacheService,
            IClienteGenerico client)
        {
            // No filter codes go into this key, so one entry serves all callers.
            // RetornarDescricaoMacroSetorRegiaoSetorBairro reads the same key with the same
            // loader, so whichever runs first fills it for the other.
            var macrosetores = ServicoCache.Default
                .ObterCacheDb("TabelaDinamica.MacroSetores.{0}", () => ObterTabelaDinamicaMacroSetorNaoCache(client));
            // ToList builds new MacroSetor objects on each call, so each caller gets its own list
            // rather than the cached sequence.
            return macrosetores.Select(x => new MacroSetor(x.Item1, x.Item2)).ToList();
        }

        /// <summary>
        /// Retorna Tabela Dinamica Regiao - Util Para Relatorios
        /// </summary>
        public IEnumerable<Regiao> ObterTabelaDinamicaRegiao(
            ICacheServico cacheService,
            IClienteGenerico client,
            int codigoMacroSetor)
        {
            // The key holds codigoMacroSetor, so each macro sector has its own cached list.
            var regioes = ServicoCache.Default
                .ObterCacheDb("TabelaDinamica.Regioes.{0}." + codigoMacroSetor, () => ObterTabelaDinamicaRegiaoNaoCache(client, codigoMacroSetor));
            // Item1 and Item2 of each cached tuple become the Regiao constructor arguments; an
            // empty cached list gives an empty result.
            return regioes.Select(x => new Regiao(x.Item1, x.Item2)).ToList();
        }

        /// <summary>
        /// Retorna Tabela Dinamica Setor - Util Para Relatorios
        /// </summary>
        public IEnumerable<Setor> ObterTabelaDinamicaSetor(
            ICacheServico cacheService,
            IClienteGenerico client,
            int codigoMacroSetor,
            int codigoRegiao)
        {
            // The key holds codigoMacroSetor and codigoRegiao, so each combination has its own
            // cached result.
            var setores = ServicoCache.Default
                .ObterCacheDb("TabelaDinamica.Setores.{0}." + codigoMacroSetor + "." + codigoRegiao, () => ObterTabelaDinamicaSetorNaoCache(client, codigoMacroSetor, codigoRegiao));
            // Same mapping as the other lists: one Setor per cached tuple, in cached order.
            return setores.Select(x => new Setor(x.Item1, x.Item2)).ToList();
        }

        /// <summary>
        /// Retorna Tabela Dinamica Bairro - Util Para Relatorios
        /// </summary>
        public IEnumerable<Bairro> ObterTabelaDinamicaBairro(
            ICacheServico cacheService,
            IClienteGenerico client,
            int codigoMacroSetor,
            int codigoRegiao,
            int codigoSetor)
        {
            // The key holds all three codes, so it is kept apart from the unfiltered entry read by
            // RetornarDescricaoMacroSetorRegiaoSetorBairro and from other combinations.
            var bairros = ServicoCache.Default
                .ObterCacheDb("TabelaDinamica.Bairros.{0}." + codigoMacroSetor + "." + codigoRegiao + "." + codigoSetor, () => ObterTabelaDinamicaBairroNaoCache(client, codigoMacroSetor, codigoRegiao, codigoSetor));
            // One Bairro per cached tuple, built from Item1 and Item2, in the cached order.
            return bairros.Select(x => new Bairro(x.Item1, x.Item2)).ToList();
        }

        /// <summary>
        /// Retorna Tabela Dinamica Equipe - Util Para Relatorios
        /// </summary>
        public IEnumerable<Equipe> ObterTabelaDinamicaEquipe(
            ICacheServico cacheService,
            IClienteGenerico client,
            int codigoMacroSetor,
            int codigoRegiao,
            int codigoSetor,
            int codigoBairro)
        {
            // The key holds all four codes, so it is kept apart from the unfiltered entry read by
            // RetornarDescricaoMacroSetorRegiaoSetorBairro and from other combinations.
            var equipes = ServicoCache.Default
                .ObterCacheDb("TabelaDinamica.Equipes.{0}." + codigoMacroSetor + "." + codigoRegiao + "." + codigoSetor + "." + codigoBairro, () => ObterTabelaDinamicaEquipeNaoCache(client, codigoMacroSetor, codigoRegiao, codigoSetor, codigoBairro));
            // Teams are mapped the same way, and the result is materialised so the caller can
            // enumerate it more than once without going back to the cache.
            return equipes.Select(x => new Equipe(x.Item1, x.Item2)).ToList();
        }

        /// <summary>
        /// Retorna Tabela Dinamica Tipo Servico  e Subtipo - Util Para Relatorios
        /// </summary>
        public ESESG50Ov ObterTabelaDinamicaTipoServicoSubtipo(
            ICacheServico cacheService,
            IClienteGenerico client,
            int codigoMacroSetor,
            int codigoRegiao,
            int codigoSetor,
            int codigoBairro,
            int codigoEquipe)
        {
            // This key is shared with ObterTabelaDinamicaSubtipoServico and holds all five codes,
            // so both methods return the list cached for the codes passed.
            var tiposServicos = ServicoCache.Default.ObterCacheDb(
                "TabelaDinamica.TiposServico.{0}." + codigoMacroSetor + "." + codigoRegiao + "." + codigoSetor + "." + codigoBairro + "." + codigoEquipe,
                () => ObterTabelaDinamicaTipoServicoNaoCache(client, codigoMacroSetor, codigoRegiao,
                                                                    codigoSetor, codigoBairro, codigoEquipe));

            // ESESG50Ov wraps the list. Each cached tuple gives a TipoServico from Item1 and
            // Item2, and the tuple's inner list Item3 becomes its SubTipoServico list. For
            // example, a cached type with two inner entries yields one TipoServico holding two
            // SubTipoServico objects, and an empty Item3 yields an empty subtype list.
            return new ESESG50Ov
            {
                TiposServico = tiposServicos
                    .Select(x => new TipoServico(x.Item1, x.Item2)
                    {
                        SubTipoServico = x.Item3.Select(z => new SubTipoServico(z.Item1, z.Item2)).ToList()
                    }).ToList()
            };
        }

        /// <summary>
        /// Retorna Tabela Dinamica Canais - Util Para Relatorios
        /// </summary>
        public IEnumerable<Medidas> ObterTabelaDinamicaCanais(
            ICacheServico cacheService,
            IClienteGenerico client,
            int codigoMacroSetor,
            int codigoRegiao,
            int codigoSetor,
            int codigoBairro,
            int codigoEquipe)
        {
            // The key holds the five filter codes, so each combination has its own channel list.
            var result = ServicoCache.Default.ObterCacheDb(
                "TabelaDinamica.Canais.{0}." + codigoMacroSetor + "." + codigoRegiao + "." + codigoSetor + "." + codigoBairro + "." + codigoEquipe,
                () => ObterTabelaDinamicaCanaisNaoCache(client, codigoMacroSetor, codigoRegiao,
                                                                    codigoSetor, codigoBairro, codigoEquipe));

            // Channel tuples carry three items, all passed to the Medidas constructor, so channels
            // share the Medidas shape with note types, doc origins, tracking channels, situations
            // and measures.
            return result
                    .Select(x => new Medidas(x.Item1, x.Item2, x.Item3)).ToList();
        }

        /// <summary>
        /// Retorna Tabela Dinamica Tipo Nota - Util Para Relatorios
        /// </summary>
        public IEnumerable<Medidas> ObterTabelaDinamicaTipoNota(
            ICacheServico cacheService,
            IClienteGenerico client,
            int codigoMacroSetor,
            int codigoRegiao,
            int codigoSetor,
            int codigoBairro,
            int codigoEquipe)
        {
            // The key holds the five filter codes, so each combination has its own note types.
            var result = ServicoCache.Default.ObterCacheDb(
                "TabelaDinamica.TiposNota.{0}." + codigoMacroSetor + "." + codigoRegiao + "." + codigoSetor + "." + codigoBairro + "." + codigoEquipe,
                () => ObterTabelaDinamicaTipoNotaNaoCache(client, codigoMacroSetor, codigoRegiao,
                                                                    codigoSetor, codigoBairro, codigoEquipe));

            // Note types map to Medidas in the same three-item way as channels.
            return result
                    .Select(x => new Medidas(x.Item1, x.Item2, x.Item3)).ToList();
        }

        /// <summary>
        /// Retorna Tabela Dinamica Doc Origem - Util Para Relatorios
        /// </summary>
        public IEnumerable<Medidas> ObterTabelaDinamicaDocOrigem(
            ICacheServico cacheService,
            IClienteGenerico client,
            int codigoMacroSetor,
            int codigoRegiao,
            int codigoSetor,
            int codigoBairro,
            int codigoEquipe)
        {
            // The key text names demand codes rather than doc origin; it must stay in step with
            // any other reader of this entry, and it holds the filter codes.
            var result = ServicoCache.Default.ObterCacheDb(
                "TabelaDinamica.CodigosDemanda.{0}." + codigoMacroSetor + "." + codigoRegiao + "." + codigoSetor + "." + codigoBairro + "." + codigoEquipe,
                () => ObterTabelaDinamicaDocOrigemNaoCache(client, codigoMacroSetor, codigoRegiao,
                                                                    codigoSetor, codigoBairro, codigoEquipe));

            // Mapped to Medidas like the other three-item lists; only the key text and the loader
            // differ.
            return result
                    .Select(x => new Medidas(x.Item1, x.Item2, x.Item3)).ToList();
        }

        /// <summary>
        /// Retorna Tabela Dinamica Canal Rastreio - Util Para Relatorios
        /// </summary>
        public IEnumerable<Medidas> ObterTabelaDinamicaCanalRastreio(
            ICacheServico cacheService,
            IClienteGenerico client,
            int codigoMacroSetor,
            int codigoRegiao,
            int codigoSetor,
            int codigoBairro,
            int codigoEquipe)
        {
            // The key holds the five filter codes, so each combination has its own tracking
            // channel list.
            var result = ServicoCache.Default.ObterCacheDb(
                "TabelaDinamica.CanaisRastreio.{0}." + codigoMacroSetor + "." + codigoRegiao + "." + codigoSetor + "." + codigoBairro + "." + codigoEquipe,
                () => ObterTabelaDinamicaCanalRastreioNaoCache(client, codigoMacroSetor, codigoRegiao,
                                                                    codigoSetor, codigoBairro, codigoEquipe));

            // Tracking channels use the same three-item Medidas mapping; the CanaisRastreio prefix
            // keeps them apart from the plain channel entries.
            return result
                    .Select(x => new Medidas(x.Item1, x.Item2, x.Item3)).ToList();
        }

        /// <summary>
        /// Retorna Tabela Dinamica Situacao Nota - Util Para Relatorios
        /// </summary>
        public IEnumerable<Medidas> ObterTabelaDinamicaSituacao(
            ICacheServico cacheService,
            IClienteGenerico client)
        {
            // Situations take no filter codes, so the key has only the prefix and placeholder, and
            // a single entry is shared by every caller.
            var result = ServicoCache.Default.ObterCacheDb(
                "TabelaDinamica.Situacoes.{0}",
                () => ObterTabelaDinamicaSituacaoNaoCache(client));

            return result
                    .Select(x => new Medidas(x.Item1, x.Item2, x.Item3)).ToList();
        }

        /// <summary>
        /// Retorna Tabela Dinamica Medidas - Util Para Relatorios
        /// </summary>
        public IEnumerable<Medidas> ObterTabelaDinamicaMedidas(
            ICacheServico cacheService,
            IClienteGenerico client,
            int codigoMacroSetor,
            int codigoRegiao,
            int codigoSetor,
            int codigoBairro,
            int codigoEquipe)
        {
            // The key holds the five filter codes, so each combination has its own measures.
            var medidas = ServicoCache.Default
                .ObterCacheDb("TabelaDinamica.Medidas.{0}." + codigoMacroSetor + "." + codigoRegiao + "." + codigoSetor + "." + codigoBairro + "." + codigoEquipe, () => ObterTabelaDinamicaMedidasNaoCache(client, codigoMacroSetor, codigoRegiao, codigoSetor, codigoBairro, codigoEquipe));
            // Measures use the same three-item Medidas mapping as the channel and note lists.
            return medidas.Select(x => new Medidas(x.Item1, x.Item2, x.Item3)).ToList();
        }

        /// <summary>
        /// Builds the access-control filter lists for one user. The access levels are fetched from
        /// the client on every call and are not cached. The five reference lists come from the
        /// cache under keys without filter codes, and the first four are then narrowed to the codes
        /// found in the user's access rows.
        /// </summary>
        public NiveisAcessoControleCadastro RetornarDescricaoMacroSetorRegiaoSetorBairro(ICacheServico cacheService, IClienteGenerico client, string usuarioLogado)
        {
            // The route carries the user name through FormatoParaUrl. Each returned row holds the
            // macro sector, region, sector, neighbourhood and team codes read below.
            var niveisAcesso = client.GetObject<IEnumerable<NivelAcessoBairro>>("DemandaTarefa/Consulta/NivelAcessoBairro?usuario={0}".FormatoParaUrl(usuarioLogado));

            // These loaders take no filter codes, and filtered methods cache under their own keys;
            // the Where clauses below only shrink the full list.
            var macrosetores = ServicoCache.Default
                .ObterCacheDb("TabelaDinamica.MacroSetores.{0}", () => ObterTabelaDinamicaMacroSetorNaoCache(client));
            // This loader overload takes no macro sector code and the key lacks one too, so this
            // entry holds the full region list, separate from the per-macro-sector entries filled
            // by ObterTabelaDinamicaRegiao.
            var regioes = ServicoCache.Default
                .ObterCacheDb("TabelaDinamica.Regioes.{0}", () => ObterTabelaDinamicaRegiaoNaoCache(client));
            var setores = ServicoCache.Default
                .ObterCacheDb("TabelaDinamica.Setores.{0}", () => ObterTabelaDinamicaSetorNaoCache(client));
            var bairros = ServicoCache.Default
                .ObterCacheDb("TabelaDinamica.Bairros.{0}", () => ObterTabelaDinamicaBairroNaoCache(client));
            // Teams are loaded in full and, unlike the four lists above, are not filtered by the
            // access rows.
            var equipes = ServicoCache.Default
                .ObterCacheDb("TabelaDinamica.Equipes.{0}", () => ObterTabelaDinamicaEquipeNaoCache(client));

            // Each of the first four lists keeps an entry only if its CodigoGrupo appears among
            // the matching codes of the access rows; for example, rows with macro sector codes 3,
            // 3 and 8 keep only the macro sectors whose CodigoGrupo is 3 or 8. The results are
            // lists of anonymous objects with CodigoGrupo and Descricao. NiveisAcesso groups the
            // rows by neighbourhood and team, drops pairs whose team code is 0 and keeps one entry
            // per pair: rows (5,7), (5,7), (5,0) and (6,9) give (5,7) and (6,9).
            return new NiveisAcessoControleCadastro
                        {
                            MacroSetores = macrosetores
                                               .Where(x => niveisAcesso.Select(y => y.CodigoMacroSetor).Distinct().Contains(x.CodigoGrupo))
                                               .Select(x => new { x.CodigoGrupo, x.Descricao })
                                               .ToList(),
                            Regioes = regioes
                                               .Where(x => niveisAcesso.Select(y => y.CodigoRegiao).Distinct().Contains(x.CodigoGrupo))
                                               .Select(x => new { x.CodigoGrupo, x.Descricao })
                                               .ToList(),
                            Setores = setores
                                               .Where(x => niveisAcesso.Select(y => y.CodigoSetor).Distinct().Contains(x.CodigoGrupo))
                                               .Select(x => new { x.CodigoGrupo, x.Descricao })
                                               .ToList(),
                            Bairros = bairros
                                               .Where(x => niveisAcesso.Select(y => y.CodigoBairro).Distinct().Contains(x.CodigoGrupo))
                                               .Select(x => new { x.CodigoGrupo, x.Descricao })
                                               .ToList(),
                            Equipes = equipes
                                               .Select(x => new { x.CodigoGrupo, x.Descricao })
                                               .ToList(),
                            NiveisAcesso = niveisAcesso
                                               .GroupBy(x => new { x.CodigoBairro, x.CodigoEquipe })
                                               .Where(x => x.Key.CodigoEquipe != 0)
                                               .Select(x => new { x.Key.CodigoBairro, x.Key.CodigoEquipe })
                                               .ToList()
                        };
        }

        /// <summary>
        /// Reads the same cache entry as ObterTabelaDinamicaTipoServicoSubtipo, with the same key
        /// and loader, so either method can fill it for the other. This one returns the TipoServico
        /// list without the ESESG50Ov wrapper.
        /// </summary>
        public IEnumerable<TipoServico> ObterTabelaDinamicaSubtipoServico(ICacheServico cacheService,
                                                                          IClienteGenerico client,
                                                                          int codigoMacroSetor,
                                                                          int codigoRegiao,
                                                                          int codigoSetor,
                                                                          int codigoBairro,
                                                                          int codigoEquipe)
        {
            var tiposServicos = ServicoCache.Default.ObterCacheDb(
                "TabelaDinamica.TiposServico.{0}." + codigoMacroSetor + "." + codigoRegiao + "." + codigoSetor + "." + codigoBairro + "." + codigoEquipe,
                () => ObterTabelaDinamicaTipoServicoNaoCache(client, codigoMacroSetor, codigoRegiao,
                                                                    codigoSetor, codigoBairro, codigoEquipe));

            // Subtypes come from each tuple's Item3 just as in
            // ObterTabelaDinamicaTipoServicoSubtipo, so both give the same shape of data for the
            // same codes.
            return tiposServicos
                .Select(x => new TipoServico(x.Item1, x.Item2)
                {
                    SubTipoServico = x.Item3.Select(z => new SubTipoServico(z.Item1, z.Item2)).ToList()
                }).ToList();
        }

        /// <summary>
        /// Skips the cache and runs the loader on every call. The result is one string per subtype,
        /// joining the type's Item2 and the subtype's Item2 with " - ". A type whose Item2 is A
        /// with subtypes x and y gives "A - x" and "A - y", and a type with no subtypes gives
        /// nothing.
        /// </summary>
        public IEnumerable<string> ObterTabelaDinamicaSubtipoServicoResumido(ICacheServico cacheService,
                                                                          IClienteGenerico client,
                                                                          int codigoMacroSetor,
                                                                          int codigoRegiao,
                                                                          int codigoSetor,
                                                                          int codigoBairro,
                                                                          int codigoEquipe)
        {
            // The tuples come straight from ObterTabelaDinamicaTipoServicoNaoCache with the same
            // loader and arguments the TabelaDinamica.TiposServico entry uses, rather than from
            // that entry.
            var tiposServicos = ObterTabelaDinamicaTipoServicoNaoCache(client, codigoMacroSetor, codigoRegiao,
                                                                    codigoSetor, codigoBairro, codigoEquipe);

            // SelectMany is deferred, so the strings are built only when the caller enumerates the
            // result.
            return tiposServicos.SelectMany(x => x.Item3, (a, b) => string.Format("{0} - {1}", a.Item2, b.Item2));
        }

        /// <summary>
        /// Overload that adds codigoTipoServico and returns codes instead of text. It keeps only
        /// tuples whose Item1 equals codigoTipoServico and returns the CodigoGrupo of each of their
        /// subtypes. With no match the result is empty; if several tuples match, their subtypes are
        /// concatenated in order.
        /// </summary>
        public IEnumerable<long> ObterTabelaDinamicaSubtipoServicoResumido(ICacheServico cacheService,
                                                                          IClienteGenerico client,
                                                                          int codigoMacroSetor,
                                                                          int codigoRegiao,
                                                                          int codigoSetor,
                                                                          int codigoBairro,
                                                                          int codigoEquipe,
                                                                          int codigoTipoServico)
        {
            // Same direct loader call as the string overload; the Where on the type code is
            // deferred along with the rest of the query.
            var subTipoServico = ObterTabelaDinamicaTipoServicoNaoCache(client, codigoMacroSetor, codigoRegiao,
                                                                    codigoSetor, codigoBairro, codigoEquipe)
                                                             .Where(x => x.Item1 == codigoTipoServico);

            // The result selector keeps only the subtype, so the outer tuple is dropped before
            // CodigoGrupo is read.
            return subTipoServico.SelectMany(z => z.Item3, (a, b) => b).Select(x => x.CodigoGrupo);
        }

        /// <summary>
        /// Uncached like the other Resumido methods: each call runs
        /// ObterTabelaDinamicaCanaisNaoCache and returns a deferred projection of Item2, while
        /// ObterTabelaDinamicaCanais reads the cached entry.
        /// </summary>
        public IEnumerable<string> ObterTabelaDinamicaCanaisResumido(ICacheServico cacheService,
                                                                          IClienteGenerico client,
                                                                          int codigoMacroSetor,
                                                                          int codigoRegiao,
                                                                          int codigoSetor,
                                                                          int codigoBairro,
                                                                          int codigoEquipe)
        {
            return ObterTabelaDinamicaCanaisNaoCache(client, codigoMacroSetor, codigoRegiao,
                                                                    codigoSetor, codigoBairro, codigoEquipe)
                                                            .Select(x => x.Item2);
        }

        /// <summary>
        /// Returns Item2 of each note type straight from the loader, without reading or filling the
        /// TabelaDinamica.TiposNota entry.
        /// </summary>
        public IEnumerable<string> ObterTabelaDinamicaTipoNotaResumido(ICacheServico cacheService,
                                                                          IClienteGenerico client,
                                                                          int codigoMacroSetor,
                                                                          int codigoRegiao,
                                                                          int codigoSetor,
                                                                          int codigoBairro,
                                                                          int codigoEquipe)
        {
            return ObterTabelaDinamicaTipoNotaNaoCache(client, codigoMacroSetor, codigoRegiao,
                                                                    codigoSetor, codigoBairro, codigoEquipe)
                                                            .Select(x => x.Item2);
        }

        /// <summary>
        /// Returns Item2 of each doc origin straight from the loader; the
        /// TabelaDinamica.CodigosDemanda entry used by ObterTabelaDinamicaDocOrigem is neither read
        /// nor filled.
        /// </summary>
        public IEnumerable<string> ObterTabelaDinamicaDocOrigemResumido(ICacheServico cacheService,
                                                                          IClienteGenerico client,
                                                                          int codigoMacroSetor,
                                                                          int codigoRegiao,
                                                                          int codigoSetor,
                                                                          int codigoBairro,
                                                                          int codigoEquipe)
        {
            return ObterTabelaDinamicaDocOrigemNaoCache(client, codigoMacroSetor, codigoRegiao,
                                                                    codigoSetor, codigoBairro, codigoEquipe)
                                                            .Select(x => x.Item2);
        }

        /// <summary>
        /// Tracking channels follow the same uncached Item2 projection.
        /// </summary>
        public IEnumerable<string> ObterTabelaDinamicaCanalRastreioResumido(ICacheServico cacheService,
                                                                          IClienteGenerico client,
                                                                          int codigoMacroSetor,
                                                                          int codigoRegiao,
                                                                          int codigoSetor,
                                                                          int codigoBairro,
                                                                          int codigoEquipe)
        {
            return ObterTabelaDinamicaCanalRastreioNaoCache(client, codigoMacroSetor, codigoRegiao,
                                                                    codigoSetor, codigoBairro, codigoEquipe)
                                                            .Select(x => x.Item2);
        }

        /// <summary>
        /// Measures likewise skip the cache; the Item2 projection runs only when the caller
        /// enumerates the sequence.
        /// </summary>
        public IEnumerable<string> ObterTabelaDinamicaMedidasResumido(ICacheServico cacheService,
                                                                          IClienteGenerico client,
                                                                          int codigoMacroSetor,
                                                                          int codigoRegiao,
                                                                          int codigoSetor,
                                                                          int codigoBairro,
                                                                          int codigoEquipe)
        {
            return ObterTabelaDinamicaMedidasNaoCache(client, codigoMacroSetor, codigoRegiao,
                                                                    codigoSetor, codigoBairro, codigoEquipe)
                                                            .Select(x => x.Item2);
        }
        #endregion
    }
}
