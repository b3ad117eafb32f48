using Enterprise.Tests.Site;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Enterprise.Tests.Configuracoes
{
    /// <summary>
    /// The jobs that rest on the data server's settings, called on the running site: the inspectors'
    /// user type, the field app's folder and the mail server of the forgotten password.
    /// </summary>
    public class ConfiguracoesTests
    {
        /// <summary>
        /// This is resolved three levels above the test binaries. The apk written and the mail
        /// files read below live under this folder.
        /// </summary>
        private static readonly string Run = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "run"));

        [Fact]
        public void CarregarUsuarioPorEmpresa_ListaOsFiscaisDoTipoConfigurado()
        {
            SiteTeste.Sql("delete from usuarios where codigo = 600001");
            // The user is of type 3 in company 2. The call for company 2 must list code 600001 as
            // CodigoGrupo.
            SiteTeste.Sql("insert into usuarios (codigo, nome, apagado, nivel_acesso, codigoempresa, codigotipousuario) values (600001, 'Fiscal H6', 'F', 1, 2, 3)");

            var resposta = SiteTeste.Get("api/DemandaTarefa/Consulta/CarregarUsuarioPorEmpresa?codigoEmpresa=2").Texto();

            Assert.Contains("\"CodigoGrupo\":600001", resposta);
        }

        [Fact]
        public void FiscolAppDownload_EntregaOArquivoDaPastaConfigurada()
        {
            // The code in the name marks this test's file. The finally below deletes it so later
            // runs do not find it.
            var arquivo = Path.Combine(Run, "arquivos", "apk", "Fiscolapp(1.0)-600001.apk");
            File.WriteAllText(arquivo, "APK H6");
            try
            {
                var resposta = SiteTeste.Post("DemandaTarefa/FiscolApp/Download");

                Assert.Equal("application/vnd.android.package-archive", resposta.Content.Headers.ContentType.MediaType);
                Assert.Equal("APK H6", resposta.Texto());
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        [Fact]
        public void ProcessoEsqueceuSenha_EnviaANovaSenhaAoServidorDeEmail()
        {
            SiteTeste.Sql("delete from usuarios_autenticador where codigo = 600001");
            SiteTeste.Sql("insert into usuarios_autenticador (codigo, nome, login, senha, apagado, bloqueado, email) values (600001, 'H6 Esqueceu', 'H6ESQUECEU', 'X', 'F', 'F', 'h6esqueceu@exemplo.com')");
            // Going one second back lets a mail written in the same second still count. Only files
            // written since then are searched, so mails from older runs cannot pass the test.
            var antes = DateTime.Now.AddSeconds(-1);

            // The login is stored in capitals and passed here in lower case, so success needs the
            // lookup to ignore case.
            var resposta = SiteTeste.Get("api/Autenticador/Consulta/ProcessoEsqueceuSenha?userName=h6esqueceu").Texto();

            Assert.Contains("\"Sucesso\":true", resposta);
            Assert.Contains(Directory.GetFiles(Path.Combine(Run, "logs", "smtp"), "*.eml").Where(f => File.GetLastWriteTime(f) >= antes),
                f => File.ReadAllText(f).Contains("h6esqueceu@exemplo.com") && File.ReadAllText(f).Contains("Sua senha foi alterada para"));
        }
    }
}
