/*
 * ASP.NET MVC controller that exposes the configuration of a terminal display panel over HTTP.
 * Reads go through the query service and writes through the command service, and every action
 * returns its result as a JSON string. Images take two steps: UploadLogo puts the file bytes in
 * Redis database 4 under "LOGO_" + tipoConfiguracao + "_" + file name for 30 minutes.
 * SalvarConfiguracaoEmpresa and SalvarConfiguracaoRodaPe then rebuild that key from the file name,
 * move the bytes into the object and delete the entry. The upload must therefore come first, use
 * the matching type ("E", "RP1", "RP2" or "RP3") and be followed by the save before the entry
 * expires.
 */
#region

using System;
using System.Collections.Generic;
using System.Text;
using System.Web.Mvc;
using System.Web.Security;
using Dominio.Terminais.Contratos.Aplicacao;
using Dominio.Terminais.ObjetoValor.PainelFinal;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.Utils;

#endregion

namespace Area.Terminais.Controllers
{
    public class PainelFinalController : Controller
    {
        /// <summary>
        /// Query service for panel data, used by the Carregar and Consulta actions and by
        /// TravarPainelConfiguracao.
        /// </summary>
        private readonly ITerminaisConsultaServico _servico;
        /// <summary>
        /// Command service used by the Salvar actions; its responses carry the saved data in
        /// Objeto.
        /// </summary>
        private readonly ITerminaisComandoServico _servicoComando;

        public PainelFinalController(ITerminaisConsultaServico servico, ITerminaisComandoServico servicoComando)
        {
            _servico = servico;
            _servicoComando = servicoComando;
        }

        [AllowAnonymous]
        public ActionResult Index()
        {
            // Starts empty, so the view receives an empty key whenever p is missing or cannot be
            // read.
            ViewBag.Chave = "";
            try
            {
                byte[] data = null;
                // The p parameter is Base64 of UTF-8 text; for example "12;3" is sent in Base64
                // and decoded back to "12;3".
                var base64EncodedBytes = Request.QueryString["p"];
                if (!string.IsNullOrEmpty(base64EncodedBytes))
                    data = Convert.FromBase64String(base64EncodedBytes);
                if (data != null)
                    ViewBag.Chave = Encoding.UTF8.GetString(data);

                if (!string.IsNullOrEmpty(ViewBag.Chave))
                {
                    // The key must hold "panel;terminal". A key with no ';' makes sArray[1] throw,
                    // and the panel part is then passed to Convert.ToInt32, so a non-numeric panel
                    // code throws too; the catch handles both cases.
                    var sArray = ((string)ViewBag.Chave).Split(';');
                    var codigoPainel = sArray[0];
                    var codigoTerminal = sArray[1];

// ReSharper disable once UnusedVariable
                    var codigo = Convert.ToInt32(codigoPainel);
                }
            }
            catch (Exception e)
            {
                // Any failure (bad Base64, missing part, non-integer panel) clears the key and
                // logs the exception, but the view is still rendered.
                ViewBag.Chave = "";
                Logger.Error(e);
            }

            return View();
        }

        public string TravarPainelConfiguracao(int codigoPainel)
        {
            // Forwards the panel code to the query service and serializes its result with
            // ToJson(false).
            var lstConfiguracaoEmpresa = _servico.TravarPainelConfiguracao(codigoPainel);

            return lstConfiguracaoEmpresa.ToJson(false);
        }

        [AllowAnonymous]
        public string CarregarLinhasPainel(int codigoPainel)
        {
            var lstConfiguracaoEmpresa = _servico.CarregarLinhasPainel(codigoPainel);

            return lstConfiguracaoEmpresa.ToJson(false);
        }

        [AllowAnonymous]
        public string CarregarConfiguracaoColunasPorCodigoPainel(int codigoPainel)
        {
            var configuracaoColunas = _servico.CarregarConfiguracaoColunasPorCodigoPainel(codigoPainel);

            return configuracaoColunas.ToJson(false);
        }

        public string SalvarConfiguracaoColunas(ConfiguracaoColunas configuracaoColunas)
        {
            // If the service returns null, the client gets an empty string instead of JSON; the
            // other Salvar actions follow the same pattern.
            var resposta = _servicoComando.SalvarConfiguracaoColunas(configuracaoColunas);

            if (resposta != null)
                return resposta.Objeto.ToJson(false);

            return string.Empty;
        }

        [AllowAnonymous]
        public string CarregarConfiguracaoEmpresaPorCodigoPainel(int codigoPainel)
        {
            var configuracaoEmpresa = _servico.CarregarConfiguracaoEmpresaPorCodigoPainel(codigoPainel);

            return configuracaoEmpresa.ToJson(false);
        }

        public string SalvarConfiguracaoEmpresa(ConfiguracaoEmpresa configuracaoEmpresa)
        {
            // Uses Redis database 4, the same one UploadLogo writes to; otherwise the uploaded
            // logo would not be found.
            var redis = new CacheRedis();
            redis.SetDbRedis(4);

            // Matches the key that UploadLogo builds with tipoConfiguracao "E", for example
            // "LOGO_E_logo.png".
            var chave = "LOGO_E_" + configuracaoEmpresa.NomeArquivo;
            var data = redis.Carregar<byte[]>(chave);

            // Logotipo is replaced only when the flag is set and cached bytes exist; otherwise it
            // keeps whatever the model binder filled in.
            if (configuracaoEmpresa.EstadoImg && data != null)
            {
                // The entry is deleted before saving, so a second save with the same file name
                // finds no bytes and leaves Logotipo as bound.
                redis.RemoverCache(chave);
                configuracaoEmpresa.Logotipo = data;
            }

            var resposta = _servicoComando.SalvarConfiguracaoEmpresa(configuracaoEmpresa);

            if (resposta != null)
                return resposta.Objeto.ToJson(false);

            return string.Empty;
        }

        [AllowAnonymous]
        public string CarregarConfiguracaoLayoutPorCodigoPainel(int codigoPainel)
        {
            var configuracaoLayout = _servico.CarregarConfiguracaoLayoutPorCodigoPainel(codigoPainel);

            return configuracaoLayout.ToJson(false);
        }

        public string SalvarConfiguracaoLayout(ConfiguracaoLayout configuracaoLayout)
        {
            var resposta = _servicoComando.SalvarConfiguracaoLayout(configuracaoLayout);

            if (resposta != null)
                return resposta.Objeto.ToJson(false);

            return string.Empty;
        }

        [AllowAnonymous]
        public string CarregarConfiguracaoVisualizacaoPorCodigoPainel(int codigoPainel)
        {
            var configuracaoVisualizacao = _servico.CarregarConfiguracaoVisualizacaoPorCodigoPainel(codigoPainel);

            return configuracaoVisualizacao.ToJson(false);
        }

        public string SalvarConfiguracaoVisualizacao(ConfiguracaoVisualizacao configuracaoVisualizacao)
        {
            // The company code comes from the logged-in membership user, not from the request, and
            // the user must be a UsuarioMembership for the cast to give a value.
            var userMembership = Membership.GetUser() as UsuarioMembership;

            int codigoEmpresa = userMembership.CodigoEmpresa;

            var resposta = _servicoComando.SalvarConfiguracaoVisualizacao(configuracaoVisualizacao, codigoEmpresa);

            if (resposta != null)
                return resposta.Objeto.ToJson(false);

            return string.Empty;
        }

        [AllowAnonymous]
        public string CarregarConfiguracaoPlataformaPorCodigoPainel(int codigoPainel)
        {
            var configuracaoPlataforma = _servico.CarregarConfiguracaoPlataformaPorCodigoPainel(codigoPainel);

            return configuracaoPlataforma.ToJson(false);
        }

        /// <summary>
        /// Unlike the other actions, the panel code arrives here as a string and is passed through
        /// unchanged.
        /// </summary>
        public string SalvarConfiguracaoPlataforma(List<ConfiguracaoPlataforma> configuracaoPlataforma,
            string codigoPainel)
        {
            var resposta = _servicoComando.SalvarConfiguracaoPlataforma(configuracaoPlataforma, codigoPainel);

            if (resposta != null)
                return resposta.Objeto.ToJson(false);

            return string.Empty;
        }

        [AllowAnonymous]
        public string CarregarConfiguracaoRodaPePorCodigoPainel(int codigoPainel)
        {
            var configuracaoRodaPe = _servico.CarregarConfiguracaoRodaPePorCodigoPainel(codigoPainel);

            return configuracaoRodaPe.ToJson(false);
        }

        [HttpPost]
        public string UploadLogo(string tipoConfiguracao)
        {
            try
            {
                var outputCollection = new MultipartParser(Request.InputStream);
                // Success is reported by MultipartParser; a failed parse falls through to the
                // exception below.
                if (outputCollection != null && outputCollection.Success)
                {

                    // Accepts any content type that contains "image", such as "image/png"; other
                    // types end up as a 400 response.
                    if (!outputCollection.ContentType.Contains("image"))
                        throw new Exception("Arquivo em formato inválido!");

                    var cache = new CacheRedis();
                    cache.SetDbRedis(4);
                    // For tipoConfiguracao "RP2" and file "a.png" the key is "LOGO_RP2_a.png",
                    // which expires 30 minutes after the upload.
                    cache.AdicionarComExpiracao("LOGO_" + tipoConfiguracao + "_" + outputCollection.Filename, outputCollection.FileContents, DateTime.Now.AddMinutes(30));
                    return "Arquivo salvo com sucesso!";
                }
                throw new Exception("Não foi possível carregar o arquivo!");
            }
            catch (Exception e)
            {
                // Errors reach the client as a 400 status with the exception message as the body.
                Response.StatusCode = 400;
                return e.Message;
            }
        }

        [HttpPost]
        public void ReloadPanels(int codigoPainel)
        {
            // Hands the panel code to the singleton TerminaisMQObserver; the action returns no
            // body.
            Dominio.Terminais.Eventos.TerminaisMQObserver.Instance().ReloadPanel(codigoPainel);
        }

        public string SalvarConfiguracaoRodaPe(ConfiguracaoRodaPe configuracaoRodaPe)
        {
            var redis = new CacheRedis();
            redis.SetDbRedis(4);

            // Each of the three footer images has its own key prefix (RP1, RP2, RP3) and its own
            // flag, and each is checked separately, so any subset can be replaced in one save.
            var chave = "LOGO_RP1_" + configuracaoRodaPe.NomeImagemUmMensagensCustomizaveis;
            var data = redis.Carregar<byte[]>(chave);
            if (configuracaoRodaPe.EstadoImgUm && data != null)
            {
                redis.RemoverCache(chave);
                configuracaoRodaPe.ImagemUmMensagensCustomizaveis = data;
            }

            chave = "LOGO_RP2_" + configuracaoRodaPe.NomeImagemDoisMensagensCustomizaveis;
            data = redis.Carregar<byte[]>(chave);
            if (configuracaoRodaPe.EstadoImgDois && data != null)
            {
                redis.RemoverCache(chave);
                configuracaoRodaPe.ImagemDoisMensagensCustomizaveis = data;
            }

            chave = "LOGO_RP3_" + configuracaoRodaPe.NomeImagemTresMensagensCustomizaveis;
            data = redis.Carregar<byte[]>(chave);
            if (configuracaoRodaPe.EstadoImgTres && data != null)
            {
                redis.RemoverCache(chave);
                configuracaoRodaPe.ImagemTresMensagensCustomizaveis = data;
            }

            var resposta = _servicoComando.SalvarConfiguracaoRodaPe(configuracaoRodaPe);
            if (resposta != null)
                return resposta.Objeto.ToJson(false);

            return string.Empty;
        }

        // Carregamento das Plataformas Cadastradas no Banco
        [AllowAnonymous]
        public string CarregarPlataformas()
        {
            // Returns the platform list from the query service as JSON, with no parameters.
            return _servico.CarregarPlataformas().ToJson(false);
        }

        [AllowAnonymous]
        public string ConsultaConfiguracoesPainel(int codigoPainel)
        {
            // Loads the panel's configuration through the query service and returns it serialized.
            var config = _servico.ConsultaConfiguracoesPainel(codigoPainel);

            return config.ToJson(false);
        }
    }
}
