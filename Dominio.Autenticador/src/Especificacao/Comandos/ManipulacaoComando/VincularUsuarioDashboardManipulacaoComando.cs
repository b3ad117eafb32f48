/*
 * Links an authenticator user code to a dashboard user code in the dashboard database after
 * checking the dashboard user's password. Executar runs under a lock. It validates through
 * ValidaUsuarioDash, then reads the existing link row for the authenticator user code. It inserts
 * a row when none exists, or updates the dashboard code when it differs. Finally it reads back the
 * dashboard user and returns it in Objeto. Each SQL statement is text built with string.Format
 * from command values and run through the injected Dapper repository. BeginTransaction only
 * creates and records a ContextoTransacaoDapper; Executar does not use it, and Dispose does
 * nothing.
 */
#region Referencias

using Contexto.Comum.Entidades;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using System.Transactions;

#endregion

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public sealed class VincularUsuarioDashboardManipulacaoComando
        : IManipuladorComando<VincularUsuarioDashboardComando>
    {
        /// <summary>
        /// Single repository through which every query and statement of this handler runs.
        /// </summary>
        private readonly IRepositoryDapperDashboard _repositoryDapperMysql;
        private IContextoTransacao _transacao = null;
        private readonly object sync = new object();

        public VincularUsuarioDashboardManipulacaoComando(
            IRepositoryDapperDashboard repositoryDapperMysql)
        {
            _repositoryDapperMysql = repositoryDapperMysql;
        }

        public object Executar(VincularUsuarioDashboardComando comando)
        {
            lock (sync)
            {
                // A wrong id or password ends the call here, before any write.
                var usuarioValido = ValidaUsuarioDash(comando);
                if (!usuarioValido)
                {
                    return new RespostaComando()
                    {
                        Sucesso = false,
                        MensagemErro = "Usuário do Dashboard não encontrado. Verifique se o usuário e senha informados estão corretos!"
                    };
                }

                // Looks up the existing link by the authenticator user code; null means none
                // exists yet.
                var vincUsuarios = _repositoryDapperMysql.GetOne<VinculacaoUsuarioDashboardGis>(string.Format(
                    "{0} WHERE CODIGO_USUARIO_GISEYES = {1}",
                    RepositoryDapperSQLUtils.SELECT_VINCULACAO_USUARIOS_GIS, comando.CodigoUsuario));

                // INSERT vinc.
                if (vincUsuarios == null)
                {
                    // First link for this user: a row is inserted with both codes.
                    _repositoryDapperMysql.Execute(string.Format("INSERT INTO vinculacao_usuarios_gis (CODIGO_USUARIO_DASHBOARD, CODIGO_USUARIO_GISEYES) VALUES({0}, {1})",
                        comando.CodigoUsuarioDashboard, comando.CodigoUsuario));
                }
                // UPDATE vinc.
                else
                {
                    // Linking again to the same dashboard user is rejected; a different dashboard
                    // user overwrites the previous link below.
                    if (vincUsuarios.CodigoUsuarioDashboard == comando.CodigoUsuarioDashboard)
                    {
                        return new RespostaComando { Sucesso = false, MensagemErro = "Usuário já vinculado!" };
                    }

                    _repositoryDapperMysql.Execute(string.Format("UPDATE vinculacao_usuarios_gis SET CODIGO_USUARIO_DASHBOARD = {0} WHERE CODIGO_USUARIO_GISEYES = {1}",
                        comando.CodigoUsuarioDashboard, comando.CodigoUsuario));
                }

                // Reads the dashboard user just linked so the response can return it.
                var usuario = _repositoryDapperMysql.GetOne<UsuarioDashboard>(string.Format(
                    "{0} WHERE UsuarioID = {1}",
                    RepositoryDapperSQLUtils.SELECT_USUARIOS_DASHBOARD, comando.CodigoUsuarioDashboard));

                return new RespostaComando { Sucesso = true, Objeto = usuario, MensagemSucesso = "Ok" };
            }
        }

        private bool ValidaUsuarioDash(VincularUsuarioDashboardComando comando)
        {
            // The password is hashed before comparing, so the stored SENHA value is expected in
            // the same hashed form.
            var senhaCrypt = comando.Senha.GerarMD5();

            // Valid only when a row matches both the dashboard user id and the hashed password.
            var result = _repositoryDapperMysql.GetOne<UsuarioDashboard>(string.Format("{0} WHERE USUARIOID = {1} AND SENHA LIKE '{2}'",
                RepositoryDapperSQLUtils.SELECT_USUARIOS_DASHBOARD, comando.CodigoUsuarioDashboard, senhaCrypt));

            return result != null;
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            // Records the transaction so PossuiTransacaoAberta reports true afterwards.
            _transacao = new ContextoTransacaoDapper(isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        public void Dispose()
        {

        }
    }
}
