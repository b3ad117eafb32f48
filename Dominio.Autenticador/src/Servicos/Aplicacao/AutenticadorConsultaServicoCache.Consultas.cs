using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Comum.Entidades;
using Dominio.Autenticador.Contratos.Aplicacao;
using Dominio.Autenticador.Especificacao;
using Dominio.Autenticador.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;

namespace Dominio.Autenticador.Servicos.Aplicacao
{
    /// <summary>
    /// Consultas do autenticador: os cadastros de referência (aplicativos, empresas e permissões
    /// por tipo de usuário) são lidos do cache e, na falta, do serviço de consulta, que fica
    /// guardado; as demais consultas vão direto ao serviço.
    /// </summary>
    public partial class AutenticadorConsultaServicoCache
    {
        /// <summary>
        /// Every query outside the cached region goes straight to this service on each call.
        /// </summary>
        private readonly IAutenticadorConsultaServico _servico;

        /// <summary>
        /// Chains to the constructor that takes the cache. _cache and _lock are used by
        /// CarregarDoCache below.
        /// </summary>
        public AutenticadorConsultaServicoCache(ICache cache, IAutenticadorConsultaServico servico)
            : this(cache)
        {
            _servico = servico;
        }

        #region Consultas em cache

        public IEnumerable<AplicativoDalnolia> CarregarAplicativos()
        {
            // ToList runs before the value is cached, so the cache holds a fixed list rather than
            // a sequence that goes back to the service each time it is enumerated.
            return CarregarDoCache(GerarChaveCache.ChaveAplicativos, () => _servico.CarregarAplicativos()?.ToList());
        }

        public IEnumerable<AplicativoDalnolia> CarregarAplicativosPorEmpresa(int codigoEmpresa)
        {
            // The key includes codigoEmpresa, so each company gets its own cache entry.
            return CarregarDoCache(GerarChaveCache.ChaveAplicativosPorEmpresa(codigoEmpresa), () => _servico.CarregarAplicativosPorEmpresa(codigoEmpresa)?.ToList());
        }

        public AplicativoDalnolia CarregarAplicativoPorCodigo(int codigo)
        {
            // A null result is not cached, so a code that does not exist reaches the service again
            // on every call.
            return CarregarDoCache(GerarChaveCache.ChaveAplicativoPorCodigo(codigo), () => _servico.CarregarAplicativoPorCodigo(codigo));
        }

        public Empresa CarregarEmpresaPorCodigo(int codigo)
        {
            return CarregarDoCache(GerarChaveCache.ChaveEmpresaPorCodigo(codigo), () => _servico.CarregarEmpresaPorCodigo(codigo));
        }

        public IEnumerable<Perfil> CarregaPermissoesPorTipoUsuario(int codigoTipoUsuario)
        {
            // The key includes codigoTipoUsuario, so each user type has its own cached permission
            // list.
            return CarregarDoCache(GerarChaveCache.ChavePermissoesPorTipoUsuario(codigoTipoUsuario), () => _servico.CarregaPermissoesPorTipoUsuario(codigoTipoUsuario)?.ToList());
        }

        public IEnumerable<Empresa> CarregarEmpresas()
        {
            return CarregarDoCache(GerarChaveCache.ChaveEmpresas, () => _servico.CarregarEmpresas()?.ToList());
        }

        #endregion

        #region Consultas repassadas ao serviço

        /// <summary>
        /// From here on, results are not cached. Each call reaches the service and sees its current
        /// data.
        /// </summary>
        public UsuarioUrl CarregarUsuarioPorGuid(string guid)
        {
            return _servico.CarregarUsuarioPorGuid(guid);
        }

        public IEnumerable<AplicativoDalnolia> CarregarAplicativosPorUsuario(int codigoUsuario)
        {
            return _servico.CarregarAplicativosPorUsuario(codigoUsuario);
        }

        public IEnumerable<Usuario> CarregarUsuariosPorEmpresa(int codigoEmpresa)
        {
            return _servico.CarregarUsuariosPorEmpresa(codigoEmpresa);
        }

        public IEnumerable<UsuarioAutenticador> CarregarUsuariosAtivos()
        {
            return _servico.CarregarUsuariosAtivos();
        }

        public UsuarioAutenticador CarregarUsuario(int codigoUsuario)
        {
            return _servico.CarregarUsuario(codigoUsuario);
        }

        public UsuarioAutenticador CarregaUsuarioPorLogin(string login)
        {
            return _servico.CarregaUsuarioPorLogin(login);
        }

        public IEnumerable<Empresa> ConsultarEmpresasHostRemoto(string url)
        {
            return _servico.ConsultarEmpresasHostRemoto(url);
        }

        public UsuarioAutenticador CarregarUsuarioAutenticadorPorLoginESenha(string login, string senha)
        {
            return _servico.CarregarUsuarioAutenticadorPorLoginESenha(login, senha);
        }

        public UsuarioPastasAplicativosOV CarregarAplicativosPorPasta(int codigoPasta, int codigoUsuario)
        {
            return _servico.CarregarAplicativosPorPasta(codigoPasta, codigoUsuario);
        }

        public IEnumerable<AplicativoDalnolia> CarregarAplicativosPorAutenticador(int codigoAutenticador, int codigoUsuario)
        {
            return _servico.CarregarAplicativosPorAutenticador(codigoAutenticador, codigoUsuario);
        }

        public PastaAutenticador CarregarPastaPorCodigo(int codigoPasta)
        {
            return _servico.CarregarPastaPorCodigo(codigoPasta);
        }

        public IEnumerable<AplicativoDalnolia> ImportarAplicativosAutenticador()
        {
            return _servico.ImportarAplicativosAutenticador();
        }

        public RespostaComando ValidaLoginUsuario(string login, int codigo)
        {
            return _servico.ValidaLoginUsuario(login, codigo);
        }

        public VinculoUsuarioAplicativo ConsultaGuidPorAplicativo(int codigoUsuario, int codigoAplicativo)
        {
            return _servico.ConsultaGuidPorAplicativo(codigoUsuario, codigoAplicativo);
        }

        public UsuarioAutenticador ConsultaUsuarioPorGuid(string guidUsuario)
        {
            return _servico.ConsultaUsuarioPorGuid(guidUsuario);
        }

        public AcessosUsuarioOV ConsultarAplicativosPorPasta(int codigoPasta)
        {
            return _servico.ConsultarAplicativosPorPasta(codigoPasta);
        }

        public IEnumerable<VinculoUsuarios> CarregarVinculoUsuario(int codigoUsuarioAutenticador, int codigoEmpresa)
        {
            return _servico.CarregarVinculoUsuario(codigoUsuarioAutenticador, codigoEmpresa);
        }

        public IEnumerable<VinculoUsuarios> CarregarVinculoUsuarioTodos(int codigoUsuarioAutenticador)
        {
            return _servico.CarregarVinculoUsuarioTodos(codigoUsuarioAutenticador);
        }

        public Usuario CarregarUsuarioGisEyesPorLoginESenha(int codigoEmpresa, string nomeUsuario, string senha)
        {
            return _servico.CarregarUsuarioGisEyesPorLoginESenha(codigoEmpresa, nomeUsuario, senha);
        }

        public VinculoUsuarios CarregarVinculoUsuarioAtivo(int codigoUsuario)
        {
            return _servico.CarregarVinculoUsuarioAtivo(codigoUsuario);
        }

        public Usuario CarregarUsuarioPorLoginEEmpresa(string username, int codigoEmpresa, string isRestrict)
        {
            return _servico.CarregarUsuarioPorLoginEEmpresa(username, codigoEmpresa, isRestrict);
        }

        public Dictionary<int, List<Veiculo>> CarregarVeiculosPorOperacao(int codigoUsuario)
        {
            return _servico.CarregarVeiculosPorOperacao(codigoUsuario);
        }

        public string GerarGuidUsuario(int codigoUsuario, int codigoEmpresa)
        {
            return _servico.GerarGuidUsuario(codigoUsuario, codigoEmpresa);
        }

        public UsuarioUrl CarregarUsuarioUrlPorUsuarioEmpresa(int codigoUsuario, int codigoEmpresa)
        {
            return _servico.CarregarUsuarioUrlPorUsuarioEmpresa(codigoUsuario, codigoEmpresa);
        }

        public Usuario CarregarUsuarioPorCodigo(int codigo)
        {
            return _servico.CarregarUsuarioPorCodigo(codigo);
        }

        public FiltroUsuario CarregarFiltroUsuario(int codigoUsuario)
        {
            return _servico.CarregarFiltroUsuario(codigoUsuario);
        }

        public FiltroUsuarioVeiculo CarregarFiltroUsuarioVeiculo(int codigoUsuario)
        {
            return _servico.CarregarFiltroUsuarioVeiculo(codigoUsuario);
        }

        public IEnumerable<UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario, int codigoVinculacao)
        {
            return _servico.CarregarLinhasPorUsuario(codigoUsuario, codigoVinculacao);
        }

        public Usuario CarregarUsuarioPorLoginESenha(string nomeUsuario, string senha, int codigoEmpresa, string isRestrict)
        {
            return _servico.CarregarUsuarioPorLoginESenha(nomeUsuario, senha, codigoEmpresa, isRestrict);
        }

        public IEnumerable<EventoLogin> BuscarEventosLoginParaSumarizacao()
        {
            return _servico.BuscarEventosLoginParaSumarizacao();
        }

        public IEnumerable<EventoLoginSumarizado> BuscarEventosLoginSumParaContabilizacao()
        {
            return _servico.BuscarEventosLoginSumParaContabilizacao();
        }

        public IEnumerable<UsuarioDashboard> CarregarUsuariosDashboard()
        {
            return _servico.CarregarUsuariosDashboard();
        }

        public RespostaComando ProcessoEsqueceuSenha(string userName)
        {
            return _servico.ProcessoEsqueceuSenha(userName);
        }

        #endregion

        /// <summary>
        /// Loads from the cache, or fills it on a miss. The loader runs inside _lock, so concurrent
        /// misses cause one service call instead of several, but every cached read waits while a
        /// slow load runs. An empty list is stored and served from then on, while null is never
        /// stored and is retried on the next call.
        /// </summary>
        private T CarregarDoCache<T>(string chave, Func<T> carregar) where T : class
        {
            lock (_lock)
            {
                T valor = _cache.Carregar<T>(chave);
                if (valor == null)
                {
                    valor = carregar();
                    // Keeps null out of the cache, because a null read is what signals a miss
                    // above.
                    if (valor != null)
                        _cache.Adicionar<T>(chave, valor);
                }

                return valor;
            }
        }
    }
}
