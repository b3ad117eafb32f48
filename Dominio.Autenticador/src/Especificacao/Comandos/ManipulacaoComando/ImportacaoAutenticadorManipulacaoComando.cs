/*
 * Mirrors the application list of an external authenticator into local application records. Each
 * incoming application is matched by the parent authenticator code plus its external code. A match
 * not marked deleted gets its name, icon, color and URL refreshed; no match means a new record is
 * inserted. Local records of that parent whose external codes are not in the list are then marked
 * deleted ("T"), not removed. All of this runs inside a transaction from BeginTransaction,
 * committed only at the end.
 */
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Dominio.Autenticador.Especificacao.Comandos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public class ImportacaoAutenticadorManipulacaoComando : IManipuladorComando<ImportacaoAutenticadorComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;

        private object sync = new object();

        public ImportacaoAutenticadorManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(ImportacaoAutenticadorComando comando)
        {
            // One repository, and so one context, is shared by both parallel loops; that is why
            // each iteration body takes the lock.
            RepositorioComandoDominio<AplicativoDalnolia, ContextoComum> repositorio = new RepositorioComandoDominio<AplicativoDalnolia, ContextoComum>(_contextoAtual);
            // An exception before trans.Commit skips the commit and reaches the caller instead of
            // a response.
            using (IContextoTransacao trans = BeginTransaction())
            {
                /* Importação e Atualização */
                Parallel.ForEach(comando.Aplicativos, (aplicativo) =>
                {
                    // Worker threads take turns here, so each lookup-then-change runs on the
                    // shared repository one at a time.
                    lock (sync)
                    {
                        var specAplicativo = AutenticadorEspecificacao.CarregarAplicativoPorCodigoAutenticadorExterno(comando.CodigoAutenticadorPai, aplicativo.Codigo);
                        AplicativoDalnolia app = repositorio.CarregarPorEspecificacoes(specAplicativo).FirstOrDefault();
                        if (app != null)
                        {
                            // Only records marked exactly "F" are refreshed; records already
                            // marked "T" stay deleted and are not revived.
                            if (app.Apagado.Equals("F"))
                            {
                                app.Nome = aplicativo.Nome;
                                app.Icone = aplicativo.Icone;
                                app.Cor = aplicativo.Cor;
                                app.Url = aplicativo.Url;
                                repositorio.Atualizar(app);
                            }
                        }
                        else
                        {
                            // New records start as not deleted, not an authenticator and not open
                            // to all users. They store the external code and importing parent, so
                            // the match above finds them on later imports.
                            var newApp = new AplicativoDalnolia();
                            newApp.Nome = aplicativo.Nome;
                            newApp.Icone = aplicativo.Icone;
                            newApp.Cor = aplicativo.Cor;
                            newApp.Url = aplicativo.Url;
                            newApp.Apagado = "F";
                            newApp.Autenticador = "F";
                            newApp.PermitirTodosUsuarios = "F";
                            newApp.CodigoAutenticadorExterno = aplicativo.Codigo;
                            newApp.TipoAcesso = aplicativo.TipoAcesso;
                            newApp.CodigoAutenticadorImportacao = comando.CodigoAutenticadorPai;

                            repositorio.Adicionar(newApp);

                        }
                    }
                });

                /* Remoção */
                var specAplicativoExclusao = AutenticadorEspecificacao.CarregarAplicativoPorCodigoAutenticadorExternoExclusao(comando.CodigoAutenticadorPai, comando.Aplicativos.Select(r => r.Codigo).ToList());
                // Loads this parent's records whose external codes are missing from the incoming
                // list. Example: incoming codes {1, 2} and local external codes 1, 2 and 3 mark
                // only code 3 as deleted.
                var apps = repositorio.CarregarPorEspecificacoes(specAplicativoExclusao);
                // Count() may run the query again; an empty result skips the loop.
                if (apps != null && apps.Count() > 0)
                {
                    Parallel.ForEach(apps, (aplicativo) =>
                    {
                        lock (sync)
                        {
                            aplicativo.Apagado = "T";
                            repositorio.Atualizar(aplicativo);
                        }
                    });
                }
                // The repository's pending changes are committed first, then the surrounding
                // transaction makes them final.
                repositorio.Commit(true);
                trans.Commit();
            }
            return new RespostaComando()
            {
                Sucesso = true,
                MensagemSucesso = "Ok"
            };
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            // Wraps the shared context in a transaction at the given isolation level,
            // ReadUncommitted unless the caller chooses another.
            return new ContextoTransacao<ContextoComum>(_contextoAtual, isolationLevel);
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }
    }
}
