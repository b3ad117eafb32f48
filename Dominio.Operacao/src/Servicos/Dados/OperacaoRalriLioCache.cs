/*
 * Keeps FCV records in Redis database 8, one JSON string per code under a prefixed key, plus one
 * shared key that holds the list of codes. It also keeps bus stops grouped by line segment in an
 * in-memory dictionary. Instancia creates the Redis client and then the single instance, and
 * construction clears the stored code list and the prefixed entries. Bulk reads load the code list
 * and fetch every listed entry in one multi-get, while store and remove calls re-read that list
 * before rewriting it. FCV methods are synchronized on the instance, and the bus-stop methods use
 * a separate lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Contexto.Operacao.Entidades;
using Dominio.Operacao.Contratos.Dados;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;

namespace Dominio.Operacao.Servicos.Dados
{
    public class OperacaoRalriLioCache : IOperacaoRalriLioCache
    {
        /// <summary>
        /// Single shared instance, assigned once under _lock inside Instancia.
        /// </summary>
        private static OperacaoRalriLioCache s_Instancia;
        private static readonly object _lock = new object();
        /// <summary>
        /// Static Redis client assigned only inside Instancia, so the constructor depends on
        /// Instancia having assigned it first.
        /// </summary>
        private static CacheRedis _cacheRedis;
        /// <summary>
        /// Local copy of the FCV code list; most FCV operations overwrite it from Redis at their
        /// start, so between calls it is not authoritative.
        /// </summary>
        private List<int> m_KeysFcv;

        private readonly object _lockDictionary = new object();
        /// <summary>
        /// Bus stops keyed by a formatted line/start/end string; all reads and writes go through
        /// _lockDictionary.
        /// </summary>
        private Dictionary<string, List<LinhaEnlacePontoOnibusOP>> m_PontosOnibus;

        private const string CHAVE = "OperacaoRalriLioCache_";
        private const string CHAVE_FCVS = "OperacaoRalriLioCache_Keys";

        /// <summary>
        /// Deletes the stored code list and calls RemoverConjunto with the key prefix, so the first
        /// access through Instancia drops FCV data already held in database 8.
        /// </summary>
        public OperacaoRalriLioCache()
        {
            m_KeysFcv = new List<int>();
            m_PontosOnibus = new Dictionary<string, List<LinhaEnlacePontoOnibusOP>>();
           _cacheRedis.RemoverCache(CHAVE_FCVS);
           _cacheRedis.RemoverConjunto(CHAVE);
        }

        public static OperacaoRalriLioCache Instancia
        {
            get
            {
                lock (_lock)
                {
                    if (s_Instancia == null)
                    {
                        _cacheRedis = new CacheRedis();
                        // Database 8 is selected before the instance is built, because the
                        // constructor's deletions go through this client.
                        _cacheRedis.SetDbRedis(8);
                        s_Instancia = new OperacaoRalriLioCache();
                    }
                       
                }
                return s_Instancia;
            }
        }

        private List<string> AllKeys()
        {
            // m_KeysFcv can be null after RemoverFCVs reads a code list that does not exist, so it
            // is reset to empty and yields no keys.
            m_KeysFcv = m_KeysFcv ?? new List<int>();
            // Maps each known code to its Redis key, e.g. code 42 becomes
            // "OperacaoRalriLioCache_42".
            var keysFCV = m_KeysFcv?.Select(x => $"{CHAVE}{x}")?.ToList();
            if (keysFCV == null) return null;
            return keysFCV;
        }

        #region "Cache Métodos FCV"
        [MethodImpl(MethodImplOptions.Synchronized)]
        public List<FcvOP> CarregarFCVs()
        {
            // A missing code list is treated as empty, so AllKeys gives no keys.
            var keysFCVs = _cacheRedis.Carregar<List<int>>(CHAVE_FCVS);
            keysFCVs = keysFCVs ?? new List<int>();
            m_KeysFcv = keysFCVs;
            var cache = _cacheRedis.Carregar<string>(AllKeys())?.ToList();
            // Returns null if the multi-get returns null; the multi-get skips keys that are
            // missing, so no entry is null.
            return cache?.Select(x => x.FromJson<FcvOP>()).ToList();
        }


        [MethodImpl(MethodImplOptions.Synchronized)]
        public IEnumerable<FcvOP> CarregarFCVsAtivasInativas()
        {
            List<FcvOP> fcvs = CarregarFCVs();
            // Drops finished FCVs and active ones waiting for history; the filter runs lazily over
            // the list already loaded.
            return fcvs.Where(f => !f.Status.Equals(StatusFCV.Finalizada) && !f.EstadoAtiva.Equals(EstadosFCVAtiva.AguardandoHistorico));
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public FcvOP CarregarFCV(int codigoFCV)
        {
            // Single-key read; the result is null when nothing comes back for that key.
            var cache = _cacheRedis.Carregar<string>($"{CHAVE}{codigoFCV}");
            return cache?.FromJson<FcvOP>();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public List<FcvOP> CarregarFCVsPorCodigos(List<int> fcvs)
        {
            // Keys are built the same way ArmazenarFCV writes them; null results are dropped, so
            // the list can be shorter than the codes passed in.
            List<string> chaves = fcvs.Select(x => $"{CHAVE}{x}").ToList();
            var jsonsCC = _cacheRedis.Carregar<string>(chaves);
            return jsonsCC?.Where(x=>x != null).Select(x => x.FromJson<FcvOP>()).ToList();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void RemoverFCVs()
        {
            // The stored list is read first so AllKeys can name every entry key before the list
            // key itself is deleted.
            m_KeysFcv = _cacheRedis.Carregar<List<int>>(CHAVE_FCVS);
            _cacheRedis.RemoverCache(CHAVE_FCVS);
            _cacheRedis.RemoverTodos(AllKeys());
            m_KeysFcv = new List<int>();
        }


        [MethodImpl(MethodImplOptions.Synchronized)]
        public void ArmazenarFCVs(List<FcvOP> fcvs)
        {
            // Synchronized methods lock on the instance with a reentrant monitor, so calling
            // ArmazenarFCV from here does not block.
            fcvs.ForEach(x=> ArmazenarFCV(x));
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void ArmazenarFCV(FcvOP fcv)
        {
            try
            {
                if (fcv.EnlaceAtual != null && fcv.PosicaoAtual != null)
                {
                    // The reference time is the actual departure, or the actual arrival when no
                    // departure is recorded; both calculations below use it.
                    var dataReferencia = (fcv.EnlaceAtual.SaidaRealizada.IsNull()) ?(DateTime?)fcv.EnlaceAtual.ChegadaRealizada: fcv.EnlaceAtual.SaidaRealizada;
                    fcv.PosicaoAtual.EfetuarCalculos(fcv.EnlaceAtual.DistanciaTotalEtinerario, dataReferencia);
                    if (fcv.ProximoEnlace != null) fcv.PosicaoAtual.EfetuarCalculoPrevicaoChegada(fcv.ProximoEnlace.ChegadaPrevista, dataReferencia);
                }
                
                // The code list is reloaded from Redis, so other processes' codes are kept, and
                // rewritten only when a new code is added.
                m_KeysFcv = _cacheRedis.Carregar<List<int>>(CHAVE_FCVS) ?? new List<int>();
                // The list is written back only when the code is new, so storing an existing FCV
                // rewrites just its entry.
                if (!m_KeysFcv.Any(x => x == fcv.Codigo))
                {
                    m_KeysFcv.Add(fcv.Codigo);
                    _cacheRedis.Adicionar<List<int>>(CHAVE_FCVS, m_KeysFcv);
                }

               var jsonFCV = fcv.ToJson();

                // When serialization yields null the error is logged and no entry is written.
                if (jsonFCV != null) _cacheRedis.Adicionar<string>($"{CHAVE}{fcv.Codigo}", jsonFCV);
                else Logger.Error(new Exception("Erro ao salvar FCV no redis"));
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown, so callers get no signal that the store
                // failed.
                Logger.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void RemoverFCV(int codigoFCV)
        {
            try
            {
                // The code list is reloaded from Redis before the removal, so codes other processes
                // added since are kept.
                m_KeysFcv = _cacheRedis.Carregar<List<int>>(CHAVE_FCVS) ?? new List<int>();
                // List.Remove drops only the first match; an absent code leaves the list
                // unchanged, though it is still rewritten.
                m_KeysFcv.Remove(codigoFCV);
                _cacheRedis.RemoverCache(CHAVE_FCVS);
                _cacheRedis.Adicionar<List<int>>(CHAVE_FCVS, m_KeysFcv);
                _cacheRedis.RemoverCache($"{CHAVE}{codigoFCV}");
                Logger.Info($"Removeu FCV {codigoFCV} do Cache Redis ");
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public FiltrosDisponiveisOP CarregarFiltros(List<int> operacoesUsuario, List<int> empresasOperacao, int codigoEmpresa)
        {
            var fcvs = CarregarFCVs();
            // Null entries are removed before filtering.
            if (fcvs != null && fcvs.Any()) fcvs = fcvs.Where(x => x != null).ToList();

            // Passes only FCVs that are not finished, or null when no list was loaded.
            return new FiltrosDisponiveisOP(fcvs?.Where(f => !f.Status.Equals(StatusFCV.Finalizada)), operacoesUsuario, empresasOperacao, codigoEmpresa);

        }

         [MethodImpl(MethodImplOptions.Synchronized)]
        public IEnumerable<FcvOP> CarregarFCVsAtivasInativasPaginadas(int first, int skip)
        {
            List<FcvOP> fcvs = CarregarFCVs();
            // With first 10 and skip 20, the 21st through 30th filtered FCVs are returned.
            return fcvs.Where(f => !f.Status.Equals(StatusFCV.Finalizada) && !f.EstadoAtiva.Equals(EstadosFCVAtiva.AguardandoHistorico))
                                                            .Skip(skip)
                                                            .Take(first);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void AtualizarListaAlarmes(int codigoFCV, List<VeiculoAlarme> alarmes)
        {
            FcvOP fcv = CarregarFCV(codigoFCV);
            // Removing and re-storing moves the code to the end of the code list, and ArmazenarFCV
            // recomputes the position data.
            RemoverFCV(codigoFCV);
            fcv.VeiculosAlarmes = alarmes;
            ArmazenarFCV(fcv);
        }

        #endregion

        #region "Terminais / Pontos Localização"
        public void AdicionarCargaPontosOnibus(List<LinhaEnlacePontoOnibusOP> pontos)
        {
            string modelo = "Chave_linha[{0}]_Ini[{1}]_Fim[{2}]";
            // The dictionary is replaced, so stops from the previous load are dropped.
            m_PontosOnibus = new Dictionary<string, List<LinhaEnlacePontoOnibusOP>>();
            System.Threading.Tasks.Parallel.ForEach(pontos, (p) =>
            {
                var chavelinha = string.Format(modelo, p.LinhaEnlace.CodigoLinha, p.LinhaEnlace.CodigoGrupoEntidadeIni, p.LinhaEnlace.CodigoGrupoEntidadeFim);
                lock (_lockDictionary)
                {
                    if (m_PontosOnibus.ContainsKey(chavelinha))
                    {
                        var pnt = m_PontosOnibus[chavelinha];
                        // A stop whose Codigo is already under the key is skipped; order within
                        // each list depends on parallel scheduling.
                        if(!pnt.Any(c=>c.Codigo == p.Codigo))  pnt.Add(p);
                    }
                    else
                    {
                        var pnt = new List<LinhaEnlacePontoOnibusOP> {p};
                        m_PontosOnibus.Add(chavelinha, pnt);
                    }
                }
            });
        } 

        public List<LinhaEnlacePontoOnibusOP> CarregarPorEnlace(int codigoLinha, int codigoGrupoEntidadeIni, int codigoGrupoEntidadeFim)
        {
            string modelo = "Chave_linha[{0}]_Ini[{1}]_Fim[{2}]";
            var chavelinha = string.Format(modelo, codigoLinha, codigoGrupoEntidadeIni, codigoGrupoEntidadeFim);
            lock (_lockDictionary)
            {
                // Returns the stored list itself, or a new empty list for an unknown segment,
                // never null.
                return m_PontosOnibus.ContainsKey(chavelinha) ? m_PontosOnibus[chavelinha] : new List<LinhaEnlacePontoOnibusOP>();
            }
        }
        #endregion

    }
}
