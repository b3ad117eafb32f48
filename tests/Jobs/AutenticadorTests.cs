/*
 * Exercises the Autenticador module. Tests seed or clear rows through the static Dados helpers,
 * call the data server's Autenticador command endpoints over HTTP, and read the result back
 * through its query endpoints. One test calls a site controller action in process. The last test
 * runs a local HTTP listener as a second authenticator and follows the site's token and external
 * login flows against it. Stored passwords are compared with the uppercase hex MD5 that Md5
 * computes, and offsets from Base keep each test's user rows apart.
 */
using Enterprise.Tests.Site;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>Autenticador: user administration, passwords, map options, the application portal's folders and login events.</summary>
    [Collection("EventosLogin")]
    public class AutenticadorTests
    {

        /// <summary>
        /// Seeds a user with APAGADO and BLOQUEADO set to F and login h8. followed by the code.
        /// Unless a hash is given, the stored SENHA is the MD5 of senhaatual1234.
        /// </summary>
        private static void Usuario(int codigo, string senhaMd5 = null) =>
            Linha("USUARIOS_AUTENTICADOR", "CODIGO", codigo, "NOME", "USUARIO H8", "LOGIN", "h8." + codigo, "SENHA", senhaMd5 ?? Md5("senhaatual1234"),
                "APAGADO", "F", "BLOQUEADO", "F");

        /// <summary>
        /// Reads the user back through the data server's query endpoint and parses the JSON body.
        /// </summary>
        private static Newtonsoft.Json.Linq.JToken CarregarUsuario(int codigo) =>
            ServidorDadosApi.Get("Autenticador/Consulta/CarregarUsuarioPorCodigo?codigoUsuario=" + codigo).Json();

        [Fact]
        public void AdministracaoUsuarios_Bloquear_AlternaOBloqueio()
        {
            Usuario(Base + 1);

            // The seeded user starts with BLOQUEADO F, so the toggle must leave T.
            Assert.True((bool)ServidorDadosApi.Post("Autenticador/Comando/BloquearUsuarioPorCodigo", new { CodigoUsuario = Base + 1 }).Json()["Sucesso"]);

            Assert.Equal("T", (string)CarregarUsuario(Base + 1)["Bloqueado"]);
        }

        [Fact]
        public void AlterarSenha_ComASenhaAtual_GravaANova()
        {
            Usuario(Base + 2, Md5("senhaatual1234"));

            var resposta = ServidorDadosApi.Post("Autenticador/Comando/AlterarSenhaUsuarioAutenticador",
                new { CodigoUsuario = Base + 2, SenhaAtual = "senhaatual1234", NovaSenha = "xyzwk9876q" }).Json();

            // The server's MensagemErro is passed as the failure text, so a refusal shows its
            // reason.
            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            var usuario = CarregarUsuario(Base + 2);
            // The stored value equals the Md5 of the new password, so the server hashes in the
            // same uppercase hex form.
            Assert.Equal(Md5("xyzwk9876q"), (string)usuario["Senha"]);
            Assert.NotNull((string)usuario["DataAlteracaoSenha"]);
        }

        /// <summary>
        /// Each row breaks one rule and gives the message the server must answer. The first two
        /// leave a password empty; the third repeats the old one; senhaatual12 is a near copy of
        /// senhaatual1234. xyzwkq987 has only three digits, xyzw98765 has only four letters, and
        /// the last row gives a wrong current password.
        /// </summary>
        [Theory]
        [InlineData("", "abcde12345", "A senha atual deve ser informada.")]
        [InlineData("senhaatual1234", "", "A nova senha deve ser informada.")]
        [InlineData("senhaatual1234", "senhaatual1234", "A nova senha deve ser diferente da atual.")]
        [InlineData("senhaatual1234", "senhaatual12", "A nova senha não pode ter 60% da senha anterior.")]
        [InlineData("senhaatual1234", "xyzwkq987", "A nova senha deve ter no mínimo 4 números.")]
        [InlineData("senhaatual1234", "xyzw98765", "A nova senha deve ter no mínimo 5 letras.")]
        [InlineData("outrasenha", "xyzwk9876q", "A senha atual não confere.")]
        public void AlterarSenha_RegraQueFalha_RespondeSuaMensagemENaoGrava(string atual, string nova, string mensagem)
        {
            Usuario(Base + 3, Md5("senhaatual1234"));

            var resposta = ServidorDadosApi.Post("Autenticador/Comando/AlterarSenhaUsuarioAutenticador",
                new { CodigoUsuario = Base + 3, SenhaAtual = atual, NovaSenha = nova }).Json();

            Assert.False((bool)resposta["Sucesso"]);
            Assert.Equal(mensagem, (string)resposta["MensagemErro"]);
            // The stored hash is still that of senhaatual1234, so a refused change writes nothing.
            Assert.Equal(Md5("senhaatual1234"), (string)CarregarUsuario(Base + 3)["Senha"]);
        }

        [Fact]
        public void ResetarSenha_GravaASenhaGeradaQueResponde()
        {
            Usuario(Base + 4);

            var resposta = ServidorDadosApi.Post("Autenticador/Comando/ResetarSenha", new { CodigoUsuario = Base + 4 }).Json();

            // The generated password comes back in plain text in Objeto, and its MD5 must be what
            // was stored.
            var senha = (string)resposta["Objeto"];
            Assert.Equal(Md5(senha), (string)CarregarUsuario(Base + 4)["Senha"]);
        }

        [Fact]
        public void OpcoesMapa_Salvar_ComumLeAConfiguracaoDaEmpresa()
        {
            // The map is saved through the Autenticador command but read through the Comum query,
            // so both modules must see the same EMPRESAS_MAPA row for the company.
            Apagar("EMPRESAS_MAPA", "CODIGOEMPRESA", Base + 2);

            Assert.True((bool)ServidorDadosApi.Post("Autenticador/Comando/SalvarConfiguracaoMapa",
                new { CodigoEmpresa = Base + 2, Mapa = 1, Chave = "CHAVE-MAPA-H8" }).Json()["Sucesso"]);

            Assert.Equal("CHAVE-MAPA-H8", (string)ServidorDadosApi.Get("Comum/Consulta/CarregarEmpresaMapa?codigoEmpresa=" + (Base + 2)).Json()["Chave"]);
        }

        [Fact]
        public void PortalAplicativos_SalvarPasta_CarregaPeloCodigo()
        {
            Usuario(Base + 5);
            Apagar("PASTAS_AUTENTICADOR", "CODIGO_USUARIO_AUTENTICADOR", Base + 5);

            var resposta = ServidorDadosApi.Post("Autenticador/Comando/SalvarPasta",
                new { PastaAutenticador = new { CodigoUsuarioAutenticador = Base + 5, Descricao = "PASTA H8" } }).Json();

            // The new folder's code comes back in Objeto and is then used in an OData $filter.
            // Assert.Single requires exactly one folder with that code.
            var codigo = (int)resposta["Objeto"]["Codigo"];
            var pastas = ServidorDadosApi.Get("Autenticador/Consulta/CarregarPastaPorCodigo?$filter=Codigo eq " + codigo).Json();
            Assert.Equal("PASTA H8", (string)Assert.Single(pastas)["Descricao"]);
        }

        [Fact]
        public void EventosLogin_Salvar_FicamParaASumarizacao()
        {
            Apagar("EVENTO_LOGIN", "CODIGO_USUARIO", Base + 6);

            var resposta = ServidorDadosApi.Post("Autenticador/Comando/SalvarEventosLogin", new
            {
                Comandos = new[] { new { CodigoUsuario = Base + 6, Url = "/h8", DataEvento = System.DateTime.Now } }
            }).Json();

            Assert.True((bool)resposta["Sucesso"]);
            var eventos = ServidorDadosApi.Get("Autenticador/Consulta/BuscarEventosLoginParaSumarizacao").Json();
            // Contains is used, not Single, because the summarisation query can return events of
            // other users too.
            Assert.Contains(eventos, e => (int)e["CodigoUsuario"] == Base + 6);
        }

        [Fact]
        public void PortalAplicativos_Favorito_MarcaOAplicativoDoUsuario()
        {
            Usuario(Base + 7);
            // Both the application row and the user's link to it are seeded, with FAVORITO F, so
            // reading T afterwards shows the command changed it.
            Linha("APLICATIVO_DALNOLIA", "CODIGO", Base + 7, "NOME", "APP H8", "APAGADO", "F", "URL", "/h8", "TIPO_ACESSO", 0);
            Linha("USUARIO_APLICATIVOS", "CODIGO", Base + 7, "CODIGO_USUARIO", Base + 7, "CODIGO_APLICATIVO", Base + 7, "FAVORITO", "F", "VISIVEL_HOME", "T");

            Assert.True((bool)ServidorDadosApi.Post("Autenticador/Comando/SalvarAplicativoFavorito",
                new { CodigoUsuario = Base + 7, CodigoAplicativo = Base + 7, Favorito = "T" }).Json()["Sucesso"]);

            var aplicativos = ServidorDadosApi.Get("Autenticador/Consulta/CarregarAplicativosPorAutenticador?$filter=CodigoUsuario eq " + (Base + 7)).Json();
            Assert.Equal("T", (string)Assert.Single(aplicativos)["Favorito"]);
        }

        private static string Md5(string texto)
        {
            // Produces the uppercase hex (X2) of the MD5 of the UTF-8 bytes, the form compared
            // with the stored SENHA throughout these tests.
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return string.Concat(System.Linq.Enumerable.Select(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(texto)), b => b.ToString("X2")));
        }

        [Fact]
        public void AdministracaoUsuarios_TelaRemover_ApagaOUsuario()
        {
            Usuario(Base + 8);

            // Calls the AutenticadorController action in process through the Telas helpers, not
            // through the data server API.
            Assert.True((bool)Telas.Json(Telas.Controller<Area.Autenticador.Controllers.AutenticadorController>().RemoverUsuario(Base + 8))["Sucesso"]);

            // The user can still be loaded after removal, with APAGADO T, so the row is marked
            // rather than deleted.
            Assert.Equal("T", (string)CarregarUsuario(Base + 8)["Apagado"]);
        }

        [Fact]
        public void RecursoExterno_ServidorQueValidaSemCadastro_NaoEntraNemEntregaDados()
        {
            // This user has a GUID and no SENHA. The application row for Base + 9 is cleared next,
            // so the external application starts unregistered.
            Linha("USUARIOS_AUTENTICADOR", "CODIGO", Base + 9, "NOME", "USUARIO H8", "LOGIN", "h8.guid", "APAGADO", "F", "BLOQUEADO", "F", "GUID", "guid-h8-9");
            Apagar("APLICATIVO_DALNOLIA", "CODIGO", Base + 9);
            // Port 18989 must be free on this machine; the listener bound to it plays the other
            // authenticator.
            using (var servidor = new ServidorExterno(18989))
            {
                // While the application is unregistered, LiberarRecursoExterno redirects to
                // Account/Login, ImportarAcessosUsuario answers an empty body and LoginExterno
                // reports the application as not registered.
                Assert.Contains("Account/Login", Entrar(servidor, "g1"));
                Assert.Empty(SiteTeste.Get("Autenticador/Autenticador/ImportarAcessosUsuario?token=" + Token("guid-h8-9;" + servidor.Url + ";g2")).Texto());
                Assert.Contains("Aplicativo não cadastrado", LoginExterno(servidor));
                // No request reached the listener, so an unregistered application is turned away
                // before any call goes out.
                Assert.Empty(servidor.Pedidos);

                // Registering the application with the listener's URL reverses each of the three
                // outcomes above.
                Linha("APLICATIVO_DALNOLIA", "CODIGO", Base + 9, "NOME", "AUTENTICADOR H8", "APAGADO", "F", "URL", servidor.Url, "TIPO_ACESSO", 0);
                Assert.DoesNotContain("Account/Login", Entrar(servidor, "g3"));
                Assert.Contains("guid-h8-9", SiteTeste.Get("Autenticador/Autenticador/ImportarAcessosUsuario?token=" + Token("guid-h8-9;" + servidor.Url + ";g4")).Texto());
                LoginExterno(servidor);
                // The site must call ValidaUsuarioExterno with a POST that carries the token in
                // its body, never with the token in the query string.
                Assert.DoesNotContain(servidor.Pedidos, p => p.Contains("ValidaUsuarioExterno?"));
                Assert.Contains(servidor.Pedidos, p => p.StartsWith("POST /Autenticador/Autenticador/ValidaUsuarioExterno token="));
            }
        }

        /// <summary>
        /// Returns the redirect target of LiberarRecursoExterno. The token carries SUPORTE, the
        /// server URL, 2 and the guid, joined by semicolons, and each call uses a new guid.
        /// </summary>
        private static string Entrar(ServidorExterno servidor, string guid) =>
            SiteTeste.Get("Autenticador/Autenticador/LiberarRecursoExterno?token=" + Token("SUPORTE;" + servidor.Url + ";2;" + guid)).Headers.Location.ToString();

        private static string LoginExterno(ServidorExterno servidor) =>
            SiteTeste.Post("Autenticador/Autenticador/LoginExterno", "Login", "h8.guid", "Senha", "senha1234", "CodigoApp", (Base + 9).ToString(), "UrlApp", servidor.Url).Texto();

        /// <summary>
        /// Base64 of the UTF-8 text, escaped so it can travel in a query string as the token
        /// parameter.
        /// </summary>
        private static string Token(string dados) => System.Uri.EscapeDataString(System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(dados)));

        /// <summary>Another authenticator on this machine: it confirms every guid and knows no user; it keeps what it was asked.</summary>
        private sealed class ServidorExterno : System.IDisposable
        {
            private readonly System.Net.HttpListener listener = new System.Net.HttpListener();
            /// <summary>
            /// Records each request as method, raw URL and body separated by spaces, the text the
            /// assertions search.
            /// </summary>
            public readonly System.Collections.Concurrent.ConcurrentQueue<string> Pedidos = new System.Collections.Concurrent.ConcurrentQueue<string>();
            public string Url { get; }

            public ServidorExterno(int porta)
            {
                Url = "http://127.0.0.1:" + porta + "/";
                listener.Prefixes.Add(Url);
                listener.Start();
                // Serves one request at a time on a background task while the listener is
                // listening.
                System.Threading.Tasks.Task.Run(() =>
                {
                    while (listener.IsListening)
                    {
                        var contexto = listener.GetContext();
                        using (var corpo = new System.IO.StreamReader(contexto.Request.InputStream))
                            Pedidos.Enqueue(contexto.Request.HttpMethod + " " + contexto.Request.RawUrl + " " + corpo.ReadToEnd());
                        // A URL containing GuidValido gets true, so every guid is confirmed. Any
                        // other request gets a JSON Sucesso false, so no user is known.
                        var resposta = System.Text.Encoding.UTF8.GetBytes(contexto.Request.RawUrl.Contains("GuidValido") ? "true" : "{\"Sucesso\":false}");
                        contexto.Response.OutputStream.Write(resposta, 0, resposta.Length);
                        contexto.Response.Close();
                    }
                });
            }

            public void Dispose() => listener.Close();
        }
    }
}
