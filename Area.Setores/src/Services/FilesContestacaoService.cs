/*
 * Validates, stores and reads back the files attached to contestations and justifications. Files
 * are saved under the PathArquivosContestacao setting, in one folder per code, with justifications
 * under a Justificativas subfolder. Each stored name gets a timestamp taken from the given date.
 * The save methods return names without that timestamp, so a download needs the same name and the
 * same date to rebuild the stored path.
 */
using InfraEstrutura;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Area.Setores.Models;

namespace Area.Setores.Services
{
    public static class FilesContestacaoService
    {
        /// <summary>
        /// Retorna a Resposta do Comando com o Erro caso encontrado 
        /// </summary>
        public static RespostaComando ValidarArquivosContestacao(HttpFileCollectionBase files)
        {
            // The result stays null when there are no files or when every check passes. A non-null
            // result carries the error message.
            RespostaComando comando = null;
            if (files.Count > 0) {
                double size = 0;
                bool isValid = true;
                for (int i = 0; i < files.Count; i++)
                {
                    // The name is lowercased so that upper-case extensions such as ".PDF" also
                    // match.
                    var fileName = files[i].FileName.ToLower();
                    Regex validadeExtension = new Regex(@"\.pdf$|\.png$|\.jpg$|\.jpeg$");
                    if (!validadeExtension.IsMatch(fileName))
                        isValid = false;
                    // Sizes are summed in megabytes, so two 3 MB files give 6 and fail the 5 MB
                    // limit.
                    size += (files[i].ContentLength / 1024.0 / 1024.0);
                }

                // Each failing check overwrites the previous message. A count above 10 therefore
                // wins over a bad extension, which wins over size.
                if (size > 5)
                    comando = new RespostaComando { Sucesso = false, MensagemErro = "O tamanho dos arquivos deve ser menor do que 5mb" };

                if (!isValid)
                    comando = new RespostaComando { Sucesso = false, MensagemErro = "Os formatos de arquivos permitidos são: .jpg .png .pdf" };

                if (files.Count > 10)
                    comando = new RespostaComando { Sucesso = false, MensagemErro = "Ops! Você só pode anexar 10 arquivos na resposta dessa contestação" };
            }

            return comando;
        }


        public static List<string> GravarArquivosNoFileSystemContestacao(int codigoContestacao, DateTime data, HttpFileCollectionBase files)
        {
            // Code 42 gives the folder <setting>\42.
            string path = string.Format("{0}\\{1}", ConfigurationManager.AppSettings["PathArquivosContestacao"], codigoContestacao);
            return GravarArquivos(data, files, path);
        }

        internal static List<string> GravarArquivosNoFileSystemJustificativa(int codigoJustificativa, DateTime data, HttpFileCollectionBase files)
        {
            string path = string.Format("{0}\\Justificativas\\{1}", ConfigurationManager.AppSettings["PathArquivosContestacao"], codigoJustificativa);
            return GravarArquivos(data, files, path);
        }

        private static List<string> GravarArquivos(DateTime data, HttpFileCollectionBase files, string path)
        {
            var arquivosNomes = new List<string>();
            var arquivosGerados = new List<string>();
            // Configured paths are written with backslashes, and replacing them lets the same
            // value work where the directory separator differs.
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            for (int i = 0; i < files.Count; i++)
            {
                byte[] imageBytes = null;
                using (var binaryReader = new BinaryReader(files[i].InputStream))
                {
                    imageBytes = binaryReader.ReadBytes(files[i].ContentLength);
                }
                // The base64 string is decoded back before writing, so the bytes stored are the
                // bytes uploaded.
                string stringFile = Convert.ToBase64String(imageBytes);

                //Caso não exista o path que esta configurado, é criado uma pasta 
               
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                // Any client-side folder part is dropped, so "C:\docs\a.pdf" becomes "a.pdf".
                var nomeOriginal = NomeArquivoSemDiretorio(files[i].FileName);
                string[] extensao = nomeOriginal.Split('.');
                // The last dot-separated part is taken as the extension, and its ".ext" text is
                // removed, so "relatorio.pdf" gives "relatorio". Replace removes every occurrence
                // of that text in the name.
                var fileName = nomeOriginal.Replace("." + extensao[extensao.Length - 1], "");

                //Juntando o nome de todos os arquivos em uma lista
                arquivosNomes.Add(fileName);

                //Procura quantos tem o arquivo com o mesmo nome
                var count = arquivosNomes.Count(x => x.Equals(fileName));

                // The list already holds this file, so a count of 2 means one earlier file had the
                // same name. The second "relatorio" becomes "relatorio (1)" and the third becomes
                // "relatorio (2)".
                fileName = count > 1 ? string.Format("{0} ({1})", fileName, count - 1) : fileName;

                // The stored name is the base name, an underscore, the date as ddMMyyyy HHmmss, a
                // dot and the extension.
                string filePath = Path.Combine(path, fileName + "_" + data.ToString("ddMMyyyy HHmmss") + "." + extensao[extensao.Length - 1]);

                using (FileStream sw = File.Create(filePath))
                {
                    var ba = Convert.FromBase64String(stringFile);
                    sw.Write(ba, 0, ba.Length);
                }

                // The returned name leaves out the timestamp, and DownloadFile adds it back from
                // the date it is given.
                arquivosGerados.Add(fileName + "." + extensao[extensao.Length - 1]);
            }

            return arquivosGerados;
        }

        private static string NomeArquivoSemDiretorio(string nome)
        {
            // Keeps the text after the last backslash or slash, and returns a name with neither
            // unchanged.
            var indice = nome.LastIndexOfAny(new[] { '\\', '/' });
            return indice >= 0 ? nome.Substring(indice + 1) : nome;
        }

        internal static FileModel DownloadContestacao(string arquivo, DateTime data, int codigoContestacao)
        {
            string path = string.Format("{0}\\{1}", ConfigurationManager.AppSettings["PathArquivosContestacao"], codigoContestacao);
            return DownloadFile(path, arquivo, data);
        }

        public static FileModel DownloadJustificativa(string arquivo, DateTime data, int codigoJustificativa)
        {
            string path = string.Format("{0}\\Justificativas\\{1}", ConfigurationManager.AppSettings["PathArquivosContestacao"], codigoJustificativa);
            return DownloadFile(path, arquivo, data);
        }

        private static FileModel DownloadFile(string path, string arquivo, DateTime data)
        {
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            // Returns null when the folder is missing or empty, or when no file matches.
            if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
            {
                var fileEntries = Directory.GetFiles(path);
                if (fileEntries.Any())
                {
                    var extensao = arquivo.Split('.');
                    string arquivoCaminho = Path.Combine(path, arquivo.Replace("." + extensao[extensao.Length - 1], "") + "_" + data.ToString("ddMMyyyy HHmmss") + "." + extensao[extensao.Length - 1]);

                    // Full paths are compared exactly, including case, against the paths
                    // Directory.GetFiles returns for the same folder string.
                    var file = fileEntries.FirstOrDefault(x => x.Equals(arquivoCaminho));
                    if (file == null)
                        return null;

                    var bytesCount = File.ReadAllBytes(file);

                    // A pdf extension, in any case, is served as application/pdf, and other
                    // extensions go through GetExtension.
                    return new FileModel(bytesCount, extensao[extensao.Length - 1].ToLower().Equals("pdf") ? "application/pdf" : GetExtension(extensao));
                }
            }
            return null;
        }

        /// <summary>
        /// Metodo para pegar a extensão do arquivo para a adicionar no response
        /// </summary>
        private static string GetExtension(string[] extensao)
        {
            // A png extension gives image/png, and any other extension gives image/jpeg.
            return extensao[extensao.Length - 1].ToLower().Equals("png") ? "image/png" : "image/jpeg";
        }
    }
}
