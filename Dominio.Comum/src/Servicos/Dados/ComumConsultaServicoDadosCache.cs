/*
 * Wraps another implementation of the same data-query contract and puts an ICache in front of some
 * of its reads, passing the other calls straight through. AtualizarCache walks every company and
 * stores its sectors, vehicles, drivers and periods, plus the global status flags, under keys
 * built by GerarChaveCache. The matching Carregar methods read those keys and fall back to the
 * wrapped service on a miss. The driver lookup table and the real-time session list are filled on
 * demand with a timed expiry. Lookups by badge, RFID or registration number are all built on the
 * cached driver table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Comum.Entidades;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.Especificacao;
using Dominio.Comum.ObjetoValor;
using Dominio.Comum.Enumeradores;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Util;
using System.Transactions;

namespace Dominio.Comum.Servicos.Dados
{
    /// <summary>
    /// The class is a decorator: callers hold it as IComumConsultaServicoDados, and it forwards to
    /// the wrapped instance whatever it does not answer from the cache.
    /// </summary>
    public class ComumConsultaServicoDadosCache : IComumConsultaServicoDados
    {
        /// <summary>
        /// The wrapped service is the source of truth. It is used both for pass-through calls and
        /// as the fallback when a cache key is missing or holds an empty list.
        /// </summary>
        private readonly IComumConsultaServicoDados _servico;

        /// <summary>
        /// ICache
        /// </summary>
        private readonly ICache _cache;

        public ComumConsultaServicoDadosCache(IComumConsultaServicoDados servico, ICache cache)
        {
            // Both dependencies are stored as given. The cache is never disposed here, while the
            // wrapped service is disposed with this object.
            _servico = servico;
            _cache = cache;
        }

        /// <summary>
        /// Consulta reverse geocoding
        /// </summary>
        /// <param name="lat"></param>
        /// <param name="lng"></param>
        /// <returns></returns>
        public Endereco ConsultaRevGeo(double lat, double lng)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<Perfil> CarregaPermissoesPorTipoUsuario(int codigoTipoUsuario)
        {
            return _servico.CarregaPermissoesPorTipoUsuario(codigoTipoUsuario);
        }

        public LogotipoEmpresa CarregarLogotipoPorEmpresa(int codigoEmpresa)
        {
            return _servico.CarregarLogotipoPorEmpresa(codigoEmpresa);
        }

        /// <summary>
        /// Método que atualiza o cache
        /// </summary>
        public void AtualizarCache()
        {
            // Companies are not cached, so every refresh asks the wrapped service for the current
            // list.
            var empresas = CarregarEmpresas();

            foreach (var empresa in empresas)
            {
                // The loop calls _servico directly instead of this class's own Carregar methods,
                // so each refresh reads fresh data from the source instead of the entries it is
                // about to overwrite.
                var setores = _servico.CarregarSetores(empresa.Codigo);

                // Only non-empty lists are stored. A company that returns null or no rows keeps
                // whatever entry the key already held.
                if (setores != null && setores.Count > 0)
                    _cache.Adicionar(GerarChaveCache.GetChaveSetoresCodigo(empresa.Codigo), setores);

                var veiculos = _servico.CarregarVeiculos(empresa.Codigo);

                if (veiculos != null && veiculos.Count > 0)
                    _cache.Adicionar(GerarChaveCache.GetChaveVeiculosCodigo(empresa.Codigo), veiculos);

                var motoristas = _servico.CarregarMotoristas(empresa.Codigo);

                if (motoristas != null && motoristas.Count > 0)
                    _cache.Adicionar(GerarChaveCache.GetChaveMotoristaCodigo(empresa.Codigo), motoristas);

                var periodos = _servico.CarregarPeriodos(empresa.Codigo);

                if (periodos != null && periodos.Count > 0)
                    _cache.Adicionar(GerarChaveCache.GetChavePeriodosCodigo(empresa.Codigo), periodos);
            }

            //Para Flags de Status
            var flagStatus = _servico.CarregarFlagStatus();
            // Status flags are global, not per company, so they are loaded once after the loop
            // under a key that takes no company code.
            if (flagStatus != null && flagStatus.Count > 0)
            {
                _cache.Adicionar(GerarChaveCache.GetChaveFlagStatus(), flagStatus);
            }
        }

        /// <summary>
        /// Método que carrega as Flags de Statusdo Cache
        /// </summary>
        /// <returns></returns>
        public List<FlagStatusCache> CarregarFlagStatus()
        {
            // A hit needs a non-empty list. When that fails, the service result is returned
            // without being written back, so this key is filled only by AtualizarCache.
            var flagStatus = _cache.Carregar<List<FlagStatusCache>>(GerarChaveCache.GetChaveFlagStatus());

            if (flagStatus != null && flagStatus.Count > 0)
                return flagStatus;

            return _servico.CarregarFlagStatus();
        }

        /// <summary>
        /// Método que carrega os motoristas do Cache
        /// </summary>
        /// <param name="codigoEmpresa"></param>
        /// <returns></returns>
        public List<MotoristaCache> CarregarMotoristas(int codigoEmpresa)
        {
            var motoristas = _cache.Carregar<List<MotoristaCache>>(GerarChaveCache.GetChaveMotoristaCodigo(codigoEmpresa));

            // Unlike the sibling loaders, a miss here writes the service result back under the
            // same key, so later calls for that company are served from the cache.
            if (motoristas == null || (motoristas != null && motoristas.Count <= 0))
            {
                motoristas = _servico.CarregarMotoristas(codigoEmpresa);
                _cache.Adicionar(GerarChaveCache.GetChaveMotoristaCodigo(codigoEmpresa), motoristas);
            }

            return motoristas;
        }

        /// <summary>
        /// Método que carrega os veiculos do cache
        /// </summary>
        /// <param name="codigoEmpresa"></param>
        /// <returns></returns>
        public List<VeiculoCache> CarregarVeiculos(int codigoEmpresa)
        {
            // Same read-through pattern as CarregarFlagStatus: an empty or missing entry goes to
            // the service, and nothing is written back.
            var veiculos = _cache.Carregar<List<VeiculoCache>>(GerarChaveCache.GetChaveVeiculosCodigo(codigoEmpresa));

            if (veiculos != null && veiculos.Count > 0)
                return veiculos;

            return _servico.CarregarVeiculos(codigoEmpresa);
        }

        /// <summary>
        /// Método que carrega os setores do Cache
        /// </summary>
        /// <param name="codigoEmpresa"></param>
        /// <returns></returns>
        public List<SetorCache> CarregarSetores(int codigoEmpresa)
        {
            var setores = _cache.Carregar<List<SetorCache>>(GerarChaveCache.GetChaveSetoresCodigo(codigoEmpresa));

            if (setores != null && setores.Count > 0)
                return setores;

            return _servico.CarregarSetores(codigoEmpresa);
        }

        public IEnumerable<Empresa> CarregarEmpresas()
        {
            return _servico.CarregarEmpresas();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The wrapped service is disposed only on an explicit Dispose call. When the finalizer
        /// passes false, nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _servico != null)
            {
                _servico.Dispose();
            }
        }
        ~ComumConsultaServicoDadosCache()
        {
            Dispose(false);
        }

        /// <summary>
        /// Método que carrega os Periodos do Cache
        /// </summary>
        /// <param name="codigoEmpresa"></param>
        /// <returns></returns>
        public List<PeriodosCache> CarregarPeriodos(int codigoEmpresa)
        {
            // Periods follow the same rule as sectors and vehicles: the cache is read first and
            // the service is the fallback, with no write-back.
            var periodos = _cache.Carregar<List<PeriodosCache>>(GerarChaveCache.GetChavePeriodosCodigo(codigoEmpresa));

            if (periodos != null && periodos.Count > 0)
                return periodos;

            return _servico.CarregarPeriodos(codigoEmpresa);
        }

        public Dictionary<int, List<Veiculo>> CarregarVeiculosPorOperacao(int codigoUsuario)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Geocode de endereço
        /// </summary>
        /// <param name="endereco"></param>
        /// <returns></returns>
        public Endereco ConsultaGeocode(string endereco)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Busca informações de cidade
        /// </summary>
        /// <param name="cidade"></param>
        /// <returns></returns>
        public Endereco BuscarCidade(string cidade)
        {
            throw new NotImplementedException();
        }

        public object BuscarRota(List<Posicao> pontos)
        {
            throw new NotImplementedException();
        }

        public List<Endereco> ConsultaLocalidade(string endereco)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Método que carrega a tabela vertical de Motorista para a Empresa
        /// </summary>
        /// <param name="codigoEmpresa"></param>
        /// <returns></returns>
        public IEnumerable<MotoristaTabVert> CarregarMotoristaTabelaVertical(int codigoEmpresa)
        {
            // Every driver lookup below goes through this method. It loads the company's driver
            // table, keyed by company code.
            var motoristas = _cache.Carregar<IEnumerable<MotoristaTabVert>>(GerarChaveCache.GetKeyMotoristasTabelaVertical(codigoEmpresa));

            // An empty cached sequence counts as a miss, so an empty table is fetched again from
            // the service on the next call.
            if (motoristas == null || !motoristas.Any())
            {
                motoristas = _servico.CarregarMotoristaTabelaVertical(codigoEmpresa);

                if (motoristas != null)
                {
                    // The table expires 60 minutes after it is loaded, which bounds how long
                    // driver changes stay invisible. Only a null result is left out of the cache.
                    _cache.AdicionarComExpiracao(GerarChaveCache.GetKeyMotoristasTabelaVertical(codigoEmpresa), motoristas, DateTime.Now.AddMinutes(60));
                }
            }

            return motoristas;
        }

        /// <summary>
        /// Método que carrega a tabela vertical por matricula do motorista
        /// </summary>
        /// <param name="codigoEmpresa"></param>
        /// <returns></returns>
        public MotoristaTabVert CarregarMotoristaPorMatricula(int codigoEmpresa, string matricula)
        {
            try
            {
                // Any exception from the table load or the search is logged and turned into a null
                // result.
                var motoristas = CarregarMotoristaTabelaVertical(codigoEmpresa);

                if (motoristas != null && motoristas.Any())
                    return motoristas.FirstOrDefault(r => r.Matricula == matricula);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }

            return null;
        }

        /// <summary>
        /// Método que carrega a tabela vertical por matricula/cracha do motorista
        /// </summary>
        /// <param name="codigoEmpresa"></param>
        /// <returns></returns>
        public MotoristaTabVert CarregarMotoristaPorRegra(int codigoEmpresa, string valor)
        {
            try
            {
                var motoristas = CarregarMotoristaTabelaVertical(codigoEmpresa);

                if (motoristas != null && motoristas.Any())
                {
                    // The badge step runs only if some driver has a badge and valor parses as an
                    // int. The decimal value is converted to uppercase hex, so "255" becomes "FF"
                    // and is compared with Cracha as-is, leading zeros included.
                    if (motoristas.Any(x => x.Cracha != null) && int.TryParse(valor, out int movDecValue))
                    {
                        var hexValue = movDecValue.ToString("X");

                        var motHexValue = motoristas.FirstOrDefault(x => x.Cracha == hexValue);

                        if (motHexValue != null)
                            return motHexValue;
                    }                    

                    // When no badge matched, RFID is tried with the raw valor, and then the
                    // registration number as the last resort.
                    if (motoristas.Any(x => x.Rfid != null))
                    {
                        var motRfidValue = motoristas.FirstOrDefault(x => x.Rfid == valor);

                        if (motRfidValue != null)
                            return motRfidValue;
                    }                        

                    return motoristas.FirstOrDefault(r => r.Matricula == valor);
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }

            return null;
        }

        /// <summary>
        /// Método que carrega a tabela vertical por cracha do motorista
        /// </summary>
        /// <param name="codigoEmpresa"></param>
        /// <param name="cracha"></param>
        /// <returns></returns>
        public MotoristaTabVert CarregarMotoristaPorCracha(int codigoEmpresa, string cracha, int? codigoOperacao = null)
        {
            try
            {
                MotoristaTabVert retorno = null;

                var motoristas = CarregarMotoristaTabelaVertical(codigoEmpresa);
                // With no operation code given, every driver is kept. Otherwise drivers with no
                // operation, or with the same one, remain. The filter is lazy and is re-run by
                // each Any and FirstOrDefault below.
                motoristas = motoristas?.Where(m => !codigoOperacao.HasValue || !m.CodigoOperacao.HasValue || m.CodigoOperacao == codigoOperacao);
                if (motoristas != null && motoristas.Any())
                {
                    // A non-numeric badge gives a null hex string. Since a non-blank Cracha never
                    // trims to null, the hex search then finds nothing and the lookup moves on to
                    // RFID or registration.
                    var crachaHex = int.TryParse(cracha, out int crachaDec) ? crachaDec.ToString("X") : null;
                    retorno =
                        motoristas.FirstOrDefault(
                            r =>
                                !string.IsNullOrWhiteSpace(r.Cracha) &&
                                r.Cracha.TrimStart('0') == crachaHex);

                    if (retorno != null)
                        return retorno;

                    // The fallback compares the raw input with RFID or registration number in a
                    // single pass. The first driver matching either field is returned.
                    return motoristas.FirstOrDefault(r => (!string.IsNullOrWhiteSpace(r.Rfid) && r.Rfid.Equals(cracha))
                                                            || (!string.IsNullOrWhiteSpace(r.Matricula) && r.Matricula.Equals(cracha)));
                }
                    
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }

            return null;
        }

        /// <summary>
        /// Método que carrega as justificativas do cache
        /// </summary>
        /// <returns></returns>
        public List<JustificativaCache> CarregarJustificativas(int codigoEmpresa, TabelasVerticaisConfiguracao tabela)
        {
            try
            {
                // For JustificativaJornada the cache is skipped and result stays null, so that
                // table always comes from the service. Other tables are read under a key built
                // from the company and the table's Descricao().
                var result = tabela != TabelasVerticaisConfiguracao.JustificativaJornada ? 
                             _cache.Carregar<List<JustificativaCache>>(GerarChaveCache.GetChaveJustificativaCodigo(codigoEmpresa, tabela.Descricao())) : null;

                if (result != null && result.Count > 0)
                {
                    // A hit is written back under the same key before being returned. A service
                    // result from the fallback below is not cached here.
                    _cache.Adicionar(GerarChaveCache.GetChaveJustificativaCodigo(codigoEmpresa, tabela.Descricao()), result);
                    return result;
                }


                return _servico.CarregarJustificativas(codigoEmpresa, tabela);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                // On any exception the error is logged and an empty list is returned instead of
                // null.
                return new List<JustificativaCache>();
            }
           
        }

		public int GetNivelAcesso(int codigoUsuario)
        {
            return _servico.GetNivelAcesso(codigoUsuario);
        }
        
        public EmpresaMapa CarregarEmpresaMapa(int codigoEmpresa)
        {
            return _servico.CarregarEmpresaMapa(codigoEmpresa);
        }
        
        /// <summary>
        /// Método que carrega os motoristas por veiculos em tempo real
        /// </summary>
        /// <returns></returns>
        public IEnumerable<EstatisticosAvlsSessoes> CarregarMotoristasVeiculosTempoReal()
        {
            // The real-time list uses a single global key. A missing or empty entry triggers a
            // rebuild from the service.
            var retorno = _cache.Carregar <IEnumerable<EstatisticosAvlsSessoes>>(GerarChaveCache.GetKeyMotoristasTempoReal());

            if (retorno == null || !retorno.Any())
            {
                retorno = _servico.CarregarMotoristasTempoReal();

                // Rows are sorted newest first by DataHoraInsercao, then one row per vehicle is
                // kept. Because the first occurrence survives, each vehicle keeps its latest
                // session.
                retorno = retorno.OrderByDescending(x => x.DataHoraInsercao).DistinctBy(x => x.CodigoVeiculo).ToList();

                retorno.ToList().ForEach(mot => {

                    // Each session's Motorista value is resolved as a badge against its company's
                    // cached driver table, without an operation filter. A company's table is
                    // loaded once and then served from the cache.
                    var motorista = CarregarMotoristaPorCracha(mot.CodigoEmpresa, mot.Motorista);
                    // The display name joins registration number and name. For example,
                    // registration "123" gives "123 - " followed by the driver's name. Sessions
                    // with no matching driver keep their existing NomeMotorista.
                    if (motorista != null)
                        mot.NomeMotorista = motorista.Matricula + " - " + motorista.Nome;
                    });


                if (retorno != null)
                {
                    // The rebuilt list expires after 5 minutes, so driver and vehicle sessions
                    // shown from the cache are at most that old.
                    _cache.AdicionarComExpiracao(GerarChaveCache.GetKeyMotoristasTempoReal(), retorno, DateTime.Now.AddMinutes(5));
                }
            }

            return retorno;
        }

        /// <summary>
        /// Método que carrega os motoristas por veiculos em tempo real
        /// </summary>
        /// <returns></returns>
        public IEnumerable<EstatisticosAvlsSessoes> CarregarMotoristasTempoReal()
        {
            // Unlike CarregarMotoristasVeiculosTempoReal, this reads the wrapped service directly
            // each time, with no de-duplication, name resolution or caching.
            return _servico.CarregarMotoristasTempoReal();
        }
    }
}
