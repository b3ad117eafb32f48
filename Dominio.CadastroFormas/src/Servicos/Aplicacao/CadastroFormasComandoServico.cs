/*
 * Turns shape operations into command objects and posts each one through the generic client to a
 * CadastroFormas/Comando route, returning the remote RespostaComando. Saving, updating, deleting
 * and activating post directly. Import first writes the uploaded bytes to a uniquely named .csv
 * under the site's App_Data\ImportarFormas folder. It checks that file with ValidaArquivoForma,
 * posts a command that carries the file path, and then deletes the file. Dispose disposes the
 * client, so the service cannot post afterwards.
 */
using DataAccess;
using Dominio.CadastroFormas.ObjetoValor;
using Dominio.CadastroFormas.Contratos.Aplicacao;
using Dominio.CadastroFormas.Especificacao.Comandos;
using InfraEstrutura.Geral;
using System;
using System.Linq;
using System.Web;
using System.IO;

namespace Dominio.CadastroFormas.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class CadastroFormasComandoServico : ICadastroFormasComandoServico
    {
        private readonly IClienteGenerico _client;
        private ICache _cache;

        public CadastroFormasComandoServico(IClienteGenerico client, ICache cache)
        {
            _client = client;
            _cache = cache;
        }


        public void Dispose()
        {

            _client.Dispose();
            _cache = null;

        }

        public InfraEstrutura.RespostaComando SalvarForma(FormaOV formaOV)
        {
            // Only the identifier, description, entity group and company are sent; CodigoEmpresa
            // is cast to int before the command is built.
            var comando = new SalvarFormaComando(formaOV.Identificador, formaOV.Descricao, formaOV.CodigoGrupoEntidade, (int)formaOV.CodigoEmpresa);

            return _client.PostObject<InfraEstrutura.RespostaComando, SalvarFormaComando>("CadastroFormas/Comando/SalvarForma", comando);
        }

        public InfraEstrutura.RespostaComando AtualizarForma(FormaOV formaOV)
        {
            // Unlike SalvarForma, the whole FormaOV is handed to the command.
            var comando = new AtualizarFormaComando(formaOV);

            return _client.PostObject<InfraEstrutura.RespostaComando, AtualizarFormaComando>("CadastroFormas/Comando/AtualizarForma", comando);
        }

        public InfraEstrutura.RespostaComando ImportarForma(int CodigoEntidade, int CodigoEmpresa, byte[] arquivo)
        {
            // Resolving the application root on disk needs a current HTTP request; the folder is
            // created on first use.
            var diretorio = string.Format("{0}\\App_Data\\ImportarFormas\\", Path.GetFullPath(HttpContext.Current.Server.MapPath("~")));

            if (!Directory.Exists(diretorio))
            {
                Directory.CreateDirectory(diretorio);
            }

            // A new GUID prefixes the file name so separate uploads do not share a path.
            var codigoArquivo = Guid.NewGuid().ToString();
            var data = DateTime.Now;
            var urlArquivo = string.Format("{0}{1}_{2}.csv", diretorio, codigoArquivo, data.ToString("yyyy-mm-dd hh-mm-ss"));

            try
            {
                // The bytes are written before validation because the CSV reader works from the
                // path. If validation fails, the file is deleted and the validation response is
                // returned unchanged. Any exception while writing, validating or deleting is
                // logged and replaced by a generic error.
                File.WriteAllBytes(urlArquivo, arquivo);
                var resposta = ValidaArquivoForma(urlArquivo, arquivo);
                if (!resposta.Sucesso)
                {
                    File.Delete(urlArquivo);
                    return resposta;
                }
            }
            catch (Exception exc)
            {
                InfraEstrutura.Logger.Error(exc);
                return new InfraEstrutura.RespostaComando { Sucesso = false, MensagemErro = "Ocorreu um erro ao validar o arquivo!" };
            }

            // The command carries the saved file's path rather than its bytes; the file is removed
            // after the post whatever the response.
            var comando = new ImportarFormaComando(urlArquivo, CodigoEmpresa, CodigoEntidade);
            var respostaImportacao = _client.PostObject<InfraEstrutura.RespostaComando, ImportarFormaComando>("CadastroFormas/Comando/ImportarForma", comando);
            if (File.Exists(urlArquivo))
                File.Delete(urlArquivo);
            return respostaImportacao;
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure is returned: empty bytes, unreadable
        /// CSV, no rows, blank two-value rows, bad four-value rows, then rows of any other width.
        /// Error messages list the offending rows joined with HTML &lt;br /&gt; tags.
        /// </summary>
        private InfraEstrutura.RespostaComando ValidaArquivoForma(string urlArquivo, byte[] arquivo)
        {
            InfraEstrutura.RespostaComando retorno;

            if (arquivo.Length == 0)
                return new InfraEstrutura.RespostaComando { Sucesso = false, MensagemErro = "Arquivo Inválido!" };

            DataAccess.DataTable table = null;
            try
            {
                table = DataAccess.DataTable.New.ReadCsv(urlArquivo);
            }
            catch (Exception exc)
            {
                InfraEstrutura.Logger.Error(exc);
                return new InfraEstrutura.RespostaComando { Sucesso = false, MensagemErro = "Arquivo inconsistente!" };
            }

            if (!table.Rows.Any())
            {
                return new InfraEstrutura.RespostaComando { Sucesso = false, MensagemErro = "Arquivo de importação está vazio" };
            }

            // Two-value rows hold identifier and description, and both must be non-blank after
            // trimming; a row with values "F1" and " " is reported.
            var erroColunaVazia = table.Rows
                    .Where(x => x.Values.Count() == 2 && (x.Values[0].Trim() == "" || x.Values[1].Trim() == ""))
                    .Select((row, i) => new { identificador = row.Values[0], descricao = row.Values[1] });

            if (erroColunaVazia.Any())
            {
                string linhas = "";
                erroColunaVazia.ToList().ForEach(x =>
                {
                    linhas += String.Format("{0};{1}<br />", x.identificador, x.descricao);
                });
                return new InfraEstrutura.RespostaComando { Sucesso = false, MensagemErro = "Layout do arquivo não é valido, Linha(s): " + linhas };
            }

            decimal Latitude;
            decimal Longitude;
            // Four-value rows add latitude and longitude. Identifier and description must be
            // non-blank, and the coordinates must be either both blank or both parsed by
            // decimal.TryParse under the current culture. For example "F1","Area","-23.5","" fails
            // because only one coordinate is given, while "F1","Area","","" passes.
            var errolayoutCSV = table.Rows.Where(x => x.Values.Count() == 4 &&
                        !(x.Values[0].Trim() != "" &&
                        x.Values[1].Trim() != "" &&
                        (x.Values[2].Trim() == "" || decimal.TryParse(x.Values[2].ToString(), out Latitude)) &&
                        (x.Values[3].Trim() == "" || decimal.TryParse(x.Values[3].ToString(), out Longitude)) &&
                        !(x.Values[2].Trim() == "" && x.Values[3].Trim() != "") &&
                        !((x.Values[3].Trim() == "" && x.Values[2].Trim() != ""))
                        )
                        ).Select((row, i) => new { identificador = row.Values[0], descricao = row.Values[1], latitude = row.Values.Count() == 4 ? row.Values[2] : "", longitude = row.Values.Count() == 4 ? row.Values[3] : "" });

            if (errolayoutCSV.Any())
            {
                string linhas = "";
                errolayoutCSV.ToList().ForEach(x =>
                {
                    linhas += String.Format("{0};{1};{2};{3}<br />", x.identificador, x.descricao, x.latitude, x.longitude);
                });
                return new InfraEstrutura.RespostaComando { Sucesso = false, MensagemErro = "Layout do arquivo não é valido, Linha(s): <br /><br />" + linhas };
            }

            // This check is reached only when every two- and four-value row has passed, so a
            // three-value row is rejected here without being listed.
            var erroColuna = table.Rows.Where(x => (x.Values.Count() != 2 && x.Values.Count() != 4));
            if (erroColuna.Any())
            {
                retorno = new InfraEstrutura.RespostaComando { Sucesso = false, MensagemErro = "Layout do arquivo não é valido, linhas com numero de colunas inválidas" };
                return retorno;
            }

            retorno = new InfraEstrutura.RespostaComando { Sucesso = true };
            return retorno;
        }

        /// <summary>
        /// Deletion and activation need only the shape code and its entity group, and they return
        /// the remote response as is.
        /// </summary>
        public InfraEstrutura.RespostaComando ExcluirForma(int codigoForma, int codigoGrupoEntidade)
        {
            var comando = new ExcluirFormaComando(codigoForma, codigoGrupoEntidade);

            return _client.PostObject<InfraEstrutura.RespostaComando, ExcluirFormaComando>("CadastroFormas/Comando/ExcluirForma", comando);
        }

        public InfraEstrutura.RespostaComando AtivarForma(int codigoForma, int codigoGrupoEntidade)
        {
            var comando = new AtivarFormaComando(codigoForma, codigoGrupoEntidade);

            return _client.PostObject<InfraEstrutura.RespostaComando, AtivarFormaComando>("CadastroFormas/Comando/AtivarForma", comando);
        }
    }
}
