/*
 * Creates an active link between a GIS user code and an authenticator user code. Any links the
 * authenticator user already has are marked inactive first. Executar runs under a lock and works
 * through one repository over the injected context. It rejects a pair that already has a link.
 * Otherwise it deactivates the earlier links and saves, then adds the new link and saves again. It
 * reloads the new link by its generated Codigo together with both related users and returns it.
 * BeginTransaction only records a transaction for PossuiTransacaoAberta; Executar does not open
 * one.
 */
using System.Linq;
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using System.Transactions;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public class VincularUsuarioManipulacaoComando :
        IManipuladorComando<VincularUsuarioComando>
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;
        private IContextoTransacao _transacao = null;
        /// <summary>
        /// Makes calls to Executar on the same instance run one at a time over the shared context.
        /// </summary>
        private object sync = new object();

        public VincularUsuarioManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(VincularUsuarioComando comando)
        {
            lock (sync)
            {
                var relVinculoRepositorio = new RepositorioComandoDominio<VinculoUsuarios, ContextoComum>(_contextoAtual);

                // Matches a link for exactly this pair of user codes.
                var especificacaoJaExistente = AutenticadorEspecificacao.CarregarUsuarioAutenticadorGis(
                    comando.CodigoUsuario, comando.UsuarioAutenticador);

                var consultaVinculos = relVinculoRepositorio.CarregarPorEspecificacoes(especificacaoJaExistente).FirstOrDefault();

                if (consultaVinculos == null)
                {
                    // Selects every link of the authenticator user, whichever GIS user it points
                    // to.
                    var especificacaoAnterior = AutenticadorEspecificacao.CarregarVinculoUsuario(comando.UsuarioAutenticador);

                    var vincularJaExiste = relVinculoRepositorio.CarregarPorEspecificacoes(especificacaoAnterior).ToList();

                    if (vincularJaExiste.Any())
                    {
                        foreach (var a in vincularJaExiste.ToList())
                        {
                            // Earlier links are kept as rows and only marked inactive with "F".
                            a.Ativo = "F";
                            relVinculoRepositorio.Atualizar(a);
                        }

                        // Deactivation is saved on its own, before the new link is added, in a
                        // separate SaveChanges.
                        relVinculoRepositorio.SaveChanges();
                    }

                    var novoVinculo = new VinculoUsuarios
                    {
                        CodigoUsuarioGis = comando.CodigoUsuario,
                        CodigoUsuarioAutenticador = comando.UsuarioAutenticador,
                        Ativo = "T"
                    };

                    // The instance returned by Adicionar replaces the local one, and its Codigo is
                    // read after the save below.
                    novoVinculo = relVinculoRepositorio.Adicionar(novoVinculo);
                    relVinculoRepositorio.SaveChanges();

                    var especificacao = AutenticadorEspecificacao.CarregarVinculosPorCodigo(novoVinculo.Codigo);
                    // Reloads the new link by Codigo, passing selectors for both related users so
                    // the returned object carries them.
                    var resultadoNovoVinculo = relVinculoRepositorio.CarregarPorEspecificacoes(especificacao,
                        x => x.UsuarioAutenticador,
                        x => x.UsuarioGis);

                    return new RespostaComando { Sucesso = true, Objeto = resultadoNovoVinculo.FirstOrDefault(), MensagemSucesso = "Ok" };
                }
                else
                {
                    // An existing link for the same pair is reported as a failure without changing
                    // any row.
                    var msg = "Usuário já vinculado!";
                    return new RespostaComando { Sucesso = false, MensagemErro = msg };
                }
            }
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            // Stores the transaction so PossuiTransacaoAberta reports true afterwards.
            _transacao = new ContextoTransacao<ContextoComum>(_contextoAtual, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        /// <summary>
        /// Releases the injected context; any transaction from BeginTransaction is not disposed
        /// here.
        /// </summary>
        public void Dispose()
        {
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }
    }
}
