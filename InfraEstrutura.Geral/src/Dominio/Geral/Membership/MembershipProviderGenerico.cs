using System;
using System.Collections.Specialized;
using System.Web.Security;

namespace Dominio.Geral.Membership
{
    /// <summary>
    /// Base dos provedores de membership das áreas: cada provedor diz o nome da aplicação, carrega o
    /// usuário e valida o login (por senha ou por empresa); a base liga esses métodos ao
    /// MembershipProvider do ASP.NET e lê as opções de senha do elemento do provedor no Web.config.
    /// O cadastro de usuários é feito pelo Autenticador, não pelo provedor: as operações de
    /// cadastro do MembershipProvider não são oferecidas.
    /// </summary>
    public abstract class MembershipProviderGenerico : MembershipProvider
    {
        #region Atributos

        private string _nomeAplicacao;
        private bool _habilitaResetSenha;
        private bool _habilitaRecuperacaoSenha;
        private bool _exigePerguntaResposta;
        private bool _exigeEmailUnico;
        /// <summary>
        /// These defaults hold when a key is absent or does not parse: 5 invalid attempts within a
        /// 10-minute window, a minimum length of 1, and hashed passwords.
        /// </summary>
        private int _maximoTentativasInvalidas = 5;
        private int _janelaTentativas = 10;
        private int _tamanhoMinimoSenha = 1;
        private int _minimoCaracteresEspeciais;
        private string _expressaoSenha = string.Empty;
        private MembershipPasswordFormat _formatoSenha = MembershipPasswordFormat.Hashed;

        #endregion

        #region Abstratos

        public abstract string GetApplicationName();

        public abstract MembershipUser GetUsuario(string username, bool userIsOnline);

        public abstract bool ValidaUsuario(string username, string password);

        /// <summary>
        /// Login sem senha, de um usuário já autenticado em outra aplicação da empresa.
        /// </summary>
        public abstract bool ValidaUsuario(string usuario, int codigoEmpresa);

        #endregion

        /// <summary>
        /// Nome com que o provedor está registrado: é o providerName dos MembershipUser que ele cria.
        /// </summary>
        protected string NomeApplicacao => Name;

        public override void Initialize(string name, NameValueCollection config)
        {
            // A null config becomes an empty collection, so every read falls back to its default
            // and the removals below do not throw.
            config = config ?? new NameValueCollection();
            // This stays null when the key is absent, so ApplicationName falls back to
            // GetApplicationName.
            _nomeAplicacao = config["applicationName"];
            _habilitaResetSenha = Ler(config, "enablePasswordReset", _habilitaResetSenha);
            _habilitaRecuperacaoSenha = Ler(config, "enablePasswordRetrieval", _habilitaRecuperacaoSenha);
            _exigePerguntaResposta = Ler(config, "requiresQuestionAndAnswer", _exigePerguntaResposta);
            _exigeEmailUnico = Ler(config, "requiresUniqueEmail", _exigeEmailUnico);
            _maximoTentativasInvalidas = Ler(config, "maxInvalidPasswordAttempts", _maximoTentativasInvalidas);
            _janelaTentativas = Ler(config, "passwordAttemptWindow", _janelaTentativas);
            _tamanhoMinimoSenha = Ler(config, "minRequiredPasswordLength", _tamanhoMinimoSenha);
            _minimoCaracteresEspeciais = Ler(config, "minRequiredNonalphanumericCharacters", _minimoCaracteresEspeciais);
            _expressaoSenha = config["passwordStrengthRegularExpression"] ?? _expressaoSenha;
            // The value is parsed ignoring case; an absent or unrecognized value keeps Hashed.
            if (Enum.TryParse(config["passwordFormat"], true, out MembershipPasswordFormat formato))
                _formatoSenha = formato;

            // Every key read here is removed from the caller's collection before the base call.
            // What remains are only the attributes this class did not consume.
            foreach (var chave in new[] { "applicationName", "enablePasswordReset", "enablePasswordRetrieval", "requiresQuestionAndAnswer",
                "requiresUniqueEmail", "maxInvalidPasswordAttempts", "passwordAttemptWindow", "minRequiredPasswordLength",
                "minRequiredNonalphanumericCharacters", "passwordStrengthRegularExpression", "passwordFormat" })
                config.Remove(chave);

            // ProviderBase.Initialize rejects a null or empty name, so a blank name is replaced by
            // the concrete type's name, which then becomes Name.
            base.Initialize(string.IsNullOrWhiteSpace(name) ? GetType().Name : name, config);
        }

        #region MembershipProvider

        public override string ApplicationName
        {
            // A value from config or from the setter takes precedence; GetApplicationName is
            // called only while that value is null.
            get { return _nomeAplicacao ?? GetApplicationName(); }
            set { _nomeAplicacao = value; }
        }

        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            return GetUsuario(username, userIsOnline);
        }

        public override bool ValidateUser(string username, string password)
        {
            return ValidaUsuario(username, password);
        }

        public override bool EnablePasswordReset => _habilitaResetSenha;
        public override bool EnablePasswordRetrieval => _habilitaRecuperacaoSenha;
        public override bool RequiresQuestionAndAnswer => _exigePerguntaResposta;
        public override bool RequiresUniqueEmail => _exigeEmailUnico;
        public override int MaxInvalidPasswordAttempts => _maximoTentativasInvalidas;
        public override int PasswordAttemptWindow => _janelaTentativas;
        public override int MinRequiredPasswordLength => _tamanhoMinimoSenha;
        public override int MinRequiredNonAlphanumericCharacters => _minimoCaracteresEspeciais;
        public override string PasswordStrengthRegularExpression => _expressaoSenha;
        public override MembershipPasswordFormat PasswordFormat => _formatoSenha;

        /// <summary>
        /// Every operation from here on throws NotSupportedException, with a message naming the
        /// operation and the provider.
        /// </summary>
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) => throw NaoOferecida(nameof(GetUser));
        public override bool ChangePassword(string username, string oldPassword, string newPassword) => throw NaoOferecida(nameof(ChangePassword));
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) => throw NaoOferecida(nameof(ChangePasswordQuestionAndAnswer));
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status) => throw NaoOferecida(nameof(CreateUser));
        public override bool DeleteUser(string username, bool deleteAllRelatedData) => throw NaoOferecida(nameof(DeleteUser));
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) => throw NaoOferecida(nameof(FindUsersByEmail));
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) => throw NaoOferecida(nameof(FindUsersByName));
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) => throw NaoOferecida(nameof(GetAllUsers));
        public override int GetNumberOfUsersOnline() => throw NaoOferecida(nameof(GetNumberOfUsersOnline));
        public override string GetPassword(string username, string answer) => throw NaoOferecida(nameof(GetPassword));
        public override string GetUserNameByEmail(string email) => throw NaoOferecida(nameof(GetUserNameByEmail));
        public override string ResetPassword(string username, string answer) => throw NaoOferecida(nameof(ResetPassword));
        public override bool UnlockUser(string userName) => throw NaoOferecida(nameof(UnlockUser));
        public override void UpdateUser(MembershipUser user) => throw NaoOferecida(nameof(UpdateUser));

        #endregion

        #region Privados

        private NotSupportedException NaoOferecida(string operacao)
        {
            return new NotSupportedException(string.Format("{0}: o provedor {1} só carrega e valida usuários; o cadastro é feito pelo Autenticador.", operacao, Name));
        }

        /// <summary>
        /// bool.TryParse accepts "true" or "false" in any case. Anything else, such as "1", keeps
        /// the default.
        /// </summary>
        private static bool Ler(NameValueCollection config, string chave, bool padrao)
        {
            return bool.TryParse(config[chave], out bool valor) ? valor : padrao;
        }

        private static int Ler(NameValueCollection config, string chave, int padrao)
        {
            // A non-numeric value keeps the default. Negative numbers are accepted as given.
            return int.TryParse(config[chave], out int valor) ? valor : padrao;
        }

        #endregion
    }
}
