// Stands in for System.Web.Optimization: a bundle is a virtual path that serves its files joined in order.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Hosting;

namespace System.Web.Optimization
{
    /// <summary>
    /// Guarda os arquivos de um bundle, já expandidos no Include ({version} e * contra os arquivos em disco,
    /// sem repetir), e monta o conteúdo servido, refeito quando algum arquivo muda.
    /// </summary>
    public class Bundle
    {
        private readonly List<string> arquivos = new List<string>();
        private readonly string separador;
        private RespostaBundle resposta;

        protected Bundle(string virtualPath, string contentType, string separador)
        {
            Path = virtualPath;
            ContentType = contentType;
            this.separador = separador;
        }

        public string Path { get; private set; }

        public string ContentType { get; private set; }

        internal IList<string> Arquivos
        {
            get { return arquivos; }
        }

        public Bundle Include(params string[] virtualPaths)
        {
            lock (arquivos)
            {
                foreach (string caminho in virtualPaths)
                    foreach (string arquivo in Expandir(caminho))
                        if (!arquivos.Contains(arquivo, StringComparer.OrdinalIgnoreCase))
                            arquivos.Add(arquivo);
            }
            return this;
        }

        internal RespostaBundle GerarResposta()
        {
            string[] fisicos = arquivos.Select(MapearCaminho).ToArray();
            string assinatura = string.Join("|", fisicos.Select(f => File.GetLastWriteTimeUtc(f).Ticks));
            RespostaBundle atual = resposta;
            if (atual != null && atual.Assinatura == assinatura)
                return atual;

            string conteudo = string.Join(separador, fisicos.Where(File.Exists).Select(File.ReadAllText));
            using (var sha = SHA256.Create())
            {
                string versao = HttpServerUtility.UrlTokenEncode(sha.ComputeHash(Encoding.UTF8.GetBytes(conteudo)));
                resposta = new RespostaBundle(conteudo, versao, assinatura);
            }
            return resposta;
        }

        /// <summary>
        /// Troca o nome do arquivo por um padrão ({version} = 1.2.3, * = qualquer texto) e devolve, em ordem de
        /// nome, os arquivos da pasta que casam com ele sem diferenciar maiúsculas; um nome que não está em disco fica de fora.
        /// </summary>
        private static IEnumerable<string> Expandir(string caminhoVirtual)
        {
            int barra = caminhoVirtual.LastIndexOf('/');
            string pasta = caminhoVirtual.Substring(0, barra + 1);
            string pastaFisica = MapearCaminho(pasta);
            if (!Directory.Exists(pastaFisica))
                return Enumerable.Empty<string>();

            string padrao = Regex.Escape(caminhoVirtual.Substring(barra + 1)).Replace(@"\*", ".*").Replace(@"\{version}", @"\d+(?:\.\d+)*");
            var regex = new Regex("^" + padrao + "$", RegexOptions.IgnoreCase);
            return Directory.GetFiles(pastaFisica)
                .Select(IO.Path.GetFileName)
                .Where(nome => regex.IsMatch(nome))
                .OrderBy(nome => nome, StringComparer.OrdinalIgnoreCase)
                .Select(nome => pasta + nome)
                .ToList();
        }

        internal static string MapearCaminho(string caminhoVirtual)
        {
            if (HostingEnvironment.IsHosted)
                return HostingEnvironment.MapPath(caminhoVirtual);
            return IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, caminhoVirtual.TrimStart('~', '/').Replace('/', IO.Path.DirectorySeparatorChar));
        }

        internal sealed class RespostaBundle
        {
            public RespostaBundle(string conteudo, string versao, string assinatura)
            {
                Conteudo = conteudo;
                Versao = versao;
                Assinatura = assinatura;
            }

            public string Conteudo { get; private set; }

            public string Versao { get; private set; }

            public string Assinatura { get; private set; }
        }
    }
}
