/*
 * Creates or updates an authenticator user and brings the user's application links in line with
 * the request, all inside one transaction, and returns a RespostaComando. Executar runs under a
 * lock and builds two repositories over the injected context. It branches on the incoming Codigo:
 * positive means edit, anything else means create. It checks login and e-mail uniqueness, writes
 * the user and link rows, then flushes both repositories and commits the transaction it opened
 * into _transacao. Entity validation failures are logged and turned into a failure response; any
 * other exception leaves the method.
 */
#region Referencias

using System;
using System.Data.Entity.Validation;
using System.Linq;
using System.Transactions;
using Aplicacao.Geral;
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Dominio.Autenticador.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;

#endregion

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public class SalvarUsuarioManipulacaoComando : IManipuladorComando<SalvarUsuarioComando>
    {
        /// <summary>
        /// Domain context shared by both repositories and by every transaction this handler
        /// creates; Dispose releases it.
        /// </summary>
        private readonly IContextoComandoDominio<ContextoComum> _contextoAtual = null;

        /// <summary>
        /// Assigned by Executar when it opens its transaction, then read by PossuiTransacaoAberta
        /// and Dispose.
        /// </summary>
        private IContextoTransacao _transacao = null;

        /// <summary>
        /// Makes calls to Executar on the same instance run one at a time, because they share the
        /// context and _transacao.
        /// </summary>
        private readonly object sync = new object();

        public SalvarUsuarioManipulacaoComando(IContextoComandoDominio<ContextoComum> contextoAtual)
        {
            _contextoAtual = contextoAtual;
            // Registers the entity-to-UsuarioAutenticadorOV map on the static AutoMapper Mapper
            // each time a handler is constructed.
            AutoMapper.Mapper.CreateMap<UsuarioAutenticador, UsuarioAutenticadorOV>();
        }

        /// <summary>
        /// Objeto in the success response is the mapped user only on the update path; after an
        /// insert it stays null.
        /// </summary>
        public object Executar(SalvarUsuarioComando comando)
        {
            lock (sync)
            {
                try
                {
                    var repositorioAplicativos = new RepositorioComandoDominio<UsuarioAplicativos, ContextoComum>(_contextoAtual);
                    var repositorio = new RepositorioComandoDominio<UsuarioAutenticador, ContextoComum>(_contextoAtual);
                    // Built from the incoming Codigo before branching and used only by the update
                    // branch to load the user's current links.
                    var especificacaoVincAplicativo = AutenticadorEspecificacao.CarregarVinculosPorUsuario(comando.Usuario.Codigo);
                    UsuarioAutenticadorOV usuario = null;

                    // Duplicate login or e-mail returns early from inside this block, so Commit is
                    // not reached and the transaction is only disposed.
                    using (var transacao = _transacao = BeginTransaction(IsolationLevel.ReadUncommitted))
                    {
                        // Example: Codigo 15 edits user 15, while Codigo 0 creates a new user.
                        if (comando.Usuario.Codigo > 0)
                        {
                            var usuarioAtual = repositorio.CarregarPorCodigo(comando.Usuario.Codigo);
                            // The login is uppercased for the lookup, matching both branches,
                            // which store Login uppercased.
                            var especificacao = AutenticadorEspecificacao.CarregarUsuarioPorLogin(comando.Usuario.Login.ToUpper());
                            var usuarios = repositorio.CarregarPorEspecificacoes(especificacao).ToList();

                            // A stored null e-mail becomes empty so the ToUpper comparison below
                            // does not throw.
                            if (usuarioAtual != null && usuarioAtual.Email == null)
                            {
                                usuarioAtual.Email = string.Empty;
                            }

                            // Rejects only when the login is taken and differs from this user's
                            // current login. For example, stored "ANA" and requested "ana" compare
                            // equal after ToUpper, so the lookup finding ANA herself does not
                            // block the save.
                            if (usuarios.Any() && usuarioAtual != null && usuarioAtual.Login.ToUpper() != comando.Usuario.Login.ToUpper())
                            {
                                return new RespostaComando { MensagemErro = "Login de usuário existente", Sucesso = false };
                            }

                            var especificacaoEmail = AutenticadorEspecificacao.CarregarUsuarioPorEmail(comando.Usuario.Email.ToUpper());
                            var usuariosEmail = repositorio.CarregarPorEspecificacoes(especificacaoEmail).ToList();

                            // Same rule for e-mail: a match is accepted when it equals this user's
                            // own current address, ignoring case.
                            if (usuariosEmail.Any() && usuarioAtual != null && usuarioAtual.Email.ToUpper() != comando.Usuario.Email.ToUpper())
                            {
                                return new RespostaComando { MensagemErro = "Email de usuário existente", Sucesso = false };
                            }

                            // If no user has this Codigo, nothing is written, yet the method still
                            // saves, commits and returns success with a null Objeto.
                            if (usuarioAtual != null)
                            {
                                usuarioAtual.Nome = comando.Usuario.Nome.ToUpper();
                                usuarioAtual.Login = comando.Usuario.Login.ToUpper();
                                // The password is hashed only when the incoming value differs from
                                // the stored one, so resending the stored hash leaves it
                                // unchanged.
                                if (comando.Usuario.Senha != usuarioAtual.Senha)
                                    usuarioAtual.Senha = comando.Usuario.Senha.GerarMD5();
                                // Every save through this path clears Apagado and Bloqueado back
                                // to "F".
                                usuarioAtual.Apagado = "F";
                                usuarioAtual.Bloqueado = "F";
                                usuarioAtual.Supervisor = comando.Usuario.Supervisor;
                                usuarioAtual.Gestor = comando.Usuario.Gestor;
                                // Set on every update, even when the password did not change.
                                usuarioAtual.DataAlteracaoSenha = DateTime.Now;
                                usuarioAtual.Email = comando.Usuario.Email;

                                repositorio.Atualizar(usuarioAtual);
                                usuario = usuarioAtual.MapearPara<UsuarioAutenticadorOV>();
                                usuario.ItemSelecionado = true;

                                var vinculosToEdit = repositorioAplicativos.CarregarPorEspecificacoes(especificacaoVincAplicativo).ToList();

                                // A null list is treated as empty, which makes the next step
                                // remove every existing link.
                                if (comando.Usuario.Aplicativos == null)
                                    comando.Usuario.Aplicativos = new System.Collections.Generic.List<int>();

                                // Example: existing links {1, 2} and requested {2, 3}: link 1 is
                                // removed here, 2 is kept and 3 is added by the loop below.
                                var VinculoRemove = vinculosToEdit.Where(a => !comando.Usuario.Aplicativos.Contains(a.CodigoAplicativo)).ToList();

                                foreach (var v in VinculoRemove)
                                    repositorioAplicativos.Remover(v);

                                foreach (var app in comando.Usuario.Aplicativos)
                                {
                                    // Only applications without a link get a new row; existing
                                    // links keep their Favorito and VisivelHome values.
                                    var vinculo = vinculosToEdit.FirstOrDefault(a => a.CodigoAplicativo == app);

                                    if (vinculo == null)
                                    {
                                        // New links start as not favourite and hidden from home
                                        // ("F" for both).
                                        var vincAdd = new UsuarioAplicativos { CodigoUsuario = comando.Usuario.Codigo, CodigoAplicativo = app, Favorito = "F", VisivelHome = "F" };
                                        repositorioAplicativos.Adicionar(vincAdd);
                                    }
                                }
                            }
                        }

                        else
                        {
                            var especificacao = AutenticadorEspecificacao.CarregarUsuarioPorLogin(comando.Usuario.Login.ToUpper());
                            var usuarios = repositorio.CarregarPorEspecificacoes(especificacao).ToList();

                            // For a new user, any existing user with the same login is a conflict.
                            if (usuarios.Any())
                            {
                                return new RespostaComando { MensagemErro = "Login de usuário existente", Sucesso = false };
                            }

                            var especificacaoEmail = AutenticadorEspecificacao.CarregarUsuarioPorEmail(comando.Usuario.Email.ToUpper());
                            var usuariosEmail = repositorio.CarregarPorEspecificacoes(especificacaoEmail).ToList();

                            // Likewise, any existing user with the same e-mail blocks creation.
                            if (usuariosEmail.Any())
                            {
                                return new RespostaComando { MensagemErro = "Email de usuário existente", Sucesso = false };
                            }

                            // A new user gets Codigo 0, a fresh Guid, the hashed password and
                            // uppercased Nome and Login.
                            var usuarioNovo = new UsuarioAutenticador
                            {
                                Nome = comando.Usuario.Nome.ToUpper(),
                                Login = comando.Usuario.Login.ToUpper(),
                                Senha = comando.Usuario.Senha.GerarMD5(),
                                Apagado = "F",
                                Bloqueado = "F",
                                Codigo = 0,
                                Supervisor = comando.Usuario.Supervisor,
                                Gestor = comando.Usuario.Gestor,
                                Guid = Guid.NewGuid().ToString(),
                                DataAlteracaoSenha = DateTime.Now,
                                Email = comando.Usuario.Email
                            };

                            repositorio.Adicionar(usuarioNovo);

                            if (comando.Usuario.Aplicativos != null)
                            {
                                foreach (var app in comando.Usuario.Aplicativos)
                                {
                                    var usuarioAplicativo = new UsuarioAplicativos { CodigoUsuario = usuarioNovo.Codigo, CodigoAplicativo = app, Favorito = "F", VisivelHome = "F" };
                                    repositorioAplicativos.Adicionar(usuarioAplicativo);
                                }
                            }
                        }

                        // Chooses between SaveChanges and Commit(true) through
                        // PossuiTransacaoAberta; the links repository is flushed before the user
                        // repository.
                        if (!PossuiTransacaoAberta())
                        {
                            repositorioAplicativos.SaveChanges();
                            repositorio.SaveChanges();
                        }
                        else
                        {
                            repositorioAplicativos.Commit(true);
                            repositorio.Commit(true);
                        }

                        // Reached only when no duplicate check returned early.
                        _transacao.Commit();
                    }

                    return new RespostaComando { Sucesso = true, Objeto = usuario, MensagemSucesso = "Ok" };
                }
                catch (DbEntityValidationException e)
                {
                    var errors = string.Empty;
                    foreach (var eve in e.EntityValidationErrors)
                    {
                        // Builds the log text from the entity type and state, then appends each
                        // property error below.
                        errors = string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:",
                            eve.Entry.Entity.GetType().Name, eve.Entry.State);

                        foreach (var ve in eve.ValidationErrors)
                        {
                            errors += string.Format("- Propriedade: \"{0}\", Erro: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                        }
                    }

                    // Details go only to the log; the caller receives a fixed message.
                    Logger.Error(new Exception(errors));
                    return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar aplicativo;" };
                }

            }
        }

        /// <summary>
        /// Returns a new transaction over the shared context without storing it; Executar does the
        /// assignment to _transacao.
        /// </summary>
        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            return new ContextoTransacao<ContextoComum>(_contextoAtual, isolationLevel);
        }

        /// <summary>
        /// Reports whether this instance has recorded a transaction in _transacao.
        /// </summary>
        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        /// <summary>
        /// Releases the transaction first and then the injected context, after which the handler
        /// cannot run again.
        /// </summary>
        public void Dispose()
        {
            if (_transacao != null)
                _transacao.Dispose();

            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }
    }
}
