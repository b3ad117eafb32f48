/*
 * Serves the driver-summons board over MVC. Most actions read the logged-in Membership user, pick
 * the company to act for, call the query service for reads or the command service for writes, and
 * return the result as a JSON string. Several actions pick the company the same way: the user's
 * own company code when set, otherwise the active company when the user has company options. With
 * neither, reads fall back to empty or default payloads. Attachments live in the folder named by
 * the PathArquivosConvocacao app setting under a "conv_<code>_" prefix, and logos live per company
 * and user under PathLogos.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Collections.Generic;
using System.Linq;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using Area.Comum.Filters;
using Area.QuadroConvocacoes.ViewModel;
using Dominio.Motoristas.Contratos.Aplicacao;

using Contexto.Motoristas.Entidades;
using System.Configuration;
using Dominio.Motoristas.ObjetoValor;



namespace Area.QuadroConvocacoes.Controllers
{
    public class QuadroConvocacoesController : Controller
    {
    
        /// <summary>
        /// Lookups go through the query service, while saving, finalizing, invalidating,
        /// reactivating and deleting go through the command service.
        /// </summary>
        private readonly IMotoristaConsultaServico _motoristaConsultaServico;
        private readonly IMotoristaComandoServico _motoristaComandoServico;

        public QuadroConvocacoesController(IMotoristaConsultaServico motoristaConsultaServico, IMotoristaComandoServico motoristaComandoServico)
        {
            _motoristaConsultaServico = motoristaConsultaServico;
            _motoristaComandoServico = motoristaComandoServico;
        }

         

        //
        // GET: /QuadroConvocacoes/
        public ActionResult Index()
        {
            return View();
        }

        [HttpGet, CompressFilter]
        public string GridMotorista()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
             
            // Company resolution example: EmpresaIsNull true with company options and EmpresaAtiva
            // 7 gives 7. A user with neither gets null, and the grid comes back with no Data.
            int? idEmpresa = null;
            if (!usuario.EmpresaIsNull)
                   idEmpresa = usuario.CodigoEmpresa;
            else if (usuario.ContemOpcoesEmpresa)
                    idEmpresa = usuario.EmpresaAtiva;

                if (idEmpresa != null)
                {

                    var motorista = _motoristaConsultaServico.CarregarConvocacoes(idEmpresa.Value, usuario.CodigoUsuario);
                    // A null or empty result falls through to the same empty payload as a missing
                    // company, so the client sees a single shape for an empty grid.
                    if (motorista != null && motorista.Any())
                        return new GridMotoristaViewModel() {Data = motorista}.ToJson();

                }
                return new GridMotoristaViewModel().ToJson();
            
        }
 
        [HttpGet]
        public string FerramentaAlarmesPassiveisConvocacao()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            Logger.Info(string.Format("FerramentaAlarmesPasseiveiConvocao:CodigoEmpresaUsuario{0}", usuario.CodigoEmpresa));
            // Uses CodigoEmpresa directly rather than the resolved company, so EmpresaAtiva plays
            // no part in which alarm types are listed.
            var lista = _motoristaConsultaServico.CarregarTiposAlarmesMotorista(usuario.CodigoEmpresa);
            if (lista != null && lista.Any())
            {
                return new FerramentaAlarmesPassiveisConvViewModel(){ Data = lista.ToList()}.ToJson();
            }
            else
            {
                // When nothing comes back, the list holds one selectable item whose text is the
                // error message, so the client shows the message as an option instead of an empty
                // list.
                return new FerramentaAlarmesPassiveisConvViewModel()
                {
                    Data = new List<Dominio.Comum.ObjetoValor.ItemSelecionavel>() { new Dominio.Comum.ObjetoValor.ItemSelecionavel(){ Text = "Não foi possivel Carregar do servidor de dados, verifique se o plugin está configurado corretamente!", Value = "01" } }//Mostrar não pode carregar plugin
                }.ToJson();
            }
        }


        [HttpPost]
        public string SalvarAlarmesPassiveisConvocacao(TiposAlarmesConvocacaoOV alarmes)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // The posted alarm list is saved under the current user's code, and the command
            // response is serialized unchanged.
            var resposta = _motoristaComandoServico.SalvarAlarmesPassiveisConvocacao(usuario.CodigoUsuario, alarmes.ListaAlarmes);
            return resposta.ToJson();
        }


        [HttpGet]
        public string CarregarConfiguracoesEmpresa()
        {
           
            // The defaults are set before the try, so a missing company, an empty result or any
            // exception all return PeriodoReincidencia 60 and PrazoVencimentoConvocacao 2.
            var data = new ConfiguracaoConvocacaoViewModel();
            data.Data = new ConfiguracaoConvocacao() {PeriodoReincidencia = 60, PrazoVencimentoConvocacao = 2};//Dados default, em caso de erro na consulta.
            try
            {
                var usuario = Membership.GetUser() as UsuarioMembership;

                int? idEmpresa = null;
                if (!usuario.EmpresaIsNull)
                    idEmpresa = usuario.CodigoEmpresa;
                else if (usuario.ContemOpcoesEmpresa)
                    idEmpresa = usuario.EmpresaAtiva;

                if (idEmpresa != null)
                {
                    var config = _motoristaConsultaServico.CarregarConfiguracoesConvocacao(idEmpresa.Value);
                    // Single throws when more than one configuration row comes back, and that
                    // exception lands in the catch below, leaving the defaults in place.
                    if (config != null && config.Count() > 0)
                        data.Data = config.Single();
                }

            }
            catch (Exception erro)
            {

                // Errors are logged and swallowed, so the client always receives a configuration
                // payload.
                Logger.Error(erro);
                
            }
             
            return data.ToJson();

        }

        [HttpPost]
        public string salvarConfiguracaoConvocacaoEmpresa(ConfiguracaoConvocacao configuracao)
        {
            try
            {
                var usuario = Membership.GetUser() as UsuarioMembership;
             

                int? idEmpresa = null;
                if (!usuario.EmpresaIsNull)
                    idEmpresa = usuario.CodigoEmpresa;
                else if (usuario.ContemOpcoesEmpresa)
                    idEmpresa = usuario.EmpresaAtiva;

                // A missing company or a null posted configuration skips the save and returns the
                // defaults.
                if (idEmpresa != null && configuracao != null)
                {
                    // Zero is accepted and negatives are rejected. For example,
                    // PeriodoReincidencia -1 returns the 60/2 defaults without saving anything.
                    if (configuracao.PeriodoReincidencia >= 0 && configuracao.PrazoVencimentoConvocacao >= 0)
                    {

                        // The company code always comes from the session, overwriting any value
                        // the client posted.
                        configuracao.CodigoEmpresa = idEmpresa.Value;

                        var resposta = _motoristaComandoServico.SalvarAlteracaoConfiguracaoConvocacao(configuracao);
                        // Only a successful command returns the saved object; a failed or null
                        // response falls through to the defaults.
                        if (resposta != null && resposta.Sucesso)
                            return resposta.Objeto  .ToJson();
                    }
                }
                return new ConfiguracaoConvocacao() {PeriodoReincidencia = 60, PrazoVencimentoConvocacao = 2}.ToJson();//Retornar Padrao, em caso de piti.
            }
            catch (Exception erro)
            {
                
                Logger.Error(erro);
                // On an exception the client gets an empty string rather than JSON, unlike the
                // other return paths of this action.
                return string.Empty;

            }

        }


        [HttpPost]
        public string SalvarEdicaoConvocacao(ConvocacaoMotoristaOV convocacao)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // The posted summons is passed with the acting user's code, and the command response
            // goes back as JSON.
            var resposta = _motoristaComandoServico.SalvarEdicaoConvocacao(convocacao, usuario.CodigoUsuario);
            return resposta.ToJson();
        }


        [HttpPost]
        public string FinalizarConvocacao(ConvocacaoMotoristaOV convocacao)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Same flow as saving an edit, but the command service finalizes the summons.
            var resposta = _motoristaComandoServico.FinalizarConvocacao(convocacao, usuario.CodigoUsuario);
            return resposta.ToJson();
        }


        [HttpPost]
        public string InvalidarConvocacao(ConvocacaoMotoristaOV convocacao)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Same flow again, ending in the command service's invalidation.
            var resposta = _motoristaComandoServico.InvalidarConvocacao(convocacao, usuario.CodigoUsuario);
            return resposta.ToJson();
        }



        
        [HttpGet]
        public string GerarRelatorio(int codigoConvocacao)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            int? idEmpresa = null;
            if (!usuario.EmpresaIsNull)
                idEmpresa = usuario.CodigoEmpresa;
            else if (usuario.ContemOpcoesEmpresa)
                idEmpresa = usuario.EmpresaAtiva;
            // When no company was resolved, the lookup still falls back to the user's
            // CodigoEmpresa, so the report query always receives a company code.
            var convocacao = _motoristaConsultaServico.GerarRelatorio(codigoConvocacao, idEmpresa ?? usuario.CodigoEmpresa);

            // The term stays empty when no company is resolved or the configuration lookup fails.
            string termoRelatorio = "";
            try
            {
                if (idEmpresa != null)
                {
                    // An empty configuration list also ends in the catch below, because
                    // FirstOrDefault yields null there, and the term stays empty.
                    var parametros = _motoristaConsultaServico.CarregarConfiguracoesConvocacao(idEmpresa.Value);
                    if(parametros != null)
                        termoRelatorio = parametros.FirstOrDefault().TermoRelatorio;
                }
            }
            catch (Exception erro)
            {
                Logger.Error(erro);
                  
            }

            
            // The response carries the user's full name, while GerarTermoConvocacao sends
            // NomeDoUsuario instead.
            return new {usuario = usuario.NomeCompletoDoUsuario, convocacao = convocacao,termoconv = termoRelatorio}.ToJson();//Retorna Termo de Convocacao
        }


        [HttpGet]
        public string GerarTermoConvocacao(int codigoConvocacao)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            int? idEmpresa = null;
            if (!usuario.EmpresaIsNull)
                idEmpresa = usuario.CodigoEmpresa;
            else if (usuario.ContemOpcoesEmpresa)
                idEmpresa = usuario.EmpresaAtiva;
            // The fallback company is computed once and used for both the report and the
            // configuration lookup.
            var codigoEmpresa = idEmpresa ?? usuario.CodigoEmpresa;

            var convocacao = _motoristaConsultaServico.GerarRelatorio(codigoConvocacao, codigoEmpresa);
            // This text is sent when there is no configuration row or its TermoConvocacao is null.
            var termo = "FAVOR COMPARECER AO SETOR DE TRÁFEGO OU TELEMETRIA";


            // Unlike GerarRelatorio, these lookups sit outside any try, so a service exception
            // propagates out of the action.
            var parametros = _motoristaConsultaServico.CarregarConfiguracoesConvocacao(codigoEmpresa);
            if (parametros != null && parametros.FirstOrDefault() != null)
                termo = parametros.FirstOrDefault().TermoConvocacao ?? termo;
            return new { usuario = usuario.NomeDoUsuario, convocacao = convocacao, termoconv=termo}.ToJson();//Retorna Termo de Convocacao
        }


        [HttpGet, CompressFilter]
        public string FiltroConvocacaoMotoristas()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // A null user yields an empty filter payload instead of a query.
            if (usuario != null)
            {
                // The filter is built from the user's CodigoEmpresa and CodigoUsuario, and
                // EmpresaAtiva is not consulted here.
                var filtro = _motoristaConsultaServico.CarregarConvocacoesFiltro(new FiltroConvocacao(usuario.CodigoEmpresa, usuario.CodigoUsuario));

                if (filtro == null)
                  filtro = new GeralFiltroConvocacao();

                return new FiltroMotoristasViewModel() { Data = filtro }.ToJson();
            }
            return new FiltroMotoristasViewModel() { Data = new GeralFiltroConvocacao() }.ToJson();

        }




        [HttpPost]
        public string FiltrarConvocacaoMotoristas(FiltroConvocacao filtro)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            if (filtro.ListaMotorista.Count > 0)
            {
                // Each driver entry keeps only the trimmed text between its first and second
                // hyphen. For example, "123 - JOSE" becomes "JOSE" before the filter reaches the
                // service.
                for (int i = 0; i < filtro.ListaMotorista.Count; i++)
                {
                    filtro.ListaMotorista[i] = filtro.ListaMotorista[i].Split('-')[1].Trim();
                }
            }
            int? idEmpresa = null;
            if (!usuario.EmpresaIsNull)
                idEmpresa = usuario.CodigoEmpresa;
            else if (usuario.ContemOpcoesEmpresa)
                idEmpresa = usuario.EmpresaAtiva;

            // Without a resolved company, the CodigoEmpresa posted by the client is left as it
            // came.
            if (idEmpresa != null)
                filtro.CodigoEmpresa = idEmpresa.Value;

            // The user code is always replaced by the session value.
            filtro.CodigoUsuario = usuario.CodigoUsuario;


            var resposta = _motoristaConsultaServico.CarregarConvocacoesFiltro(filtro);
            return resposta.ToJson();
        }


        [HttpPost]
        public string ReativarConvocacao(ConvocacaoMotoristaOV convocacao)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Reactivation follows the same command pattern, passing the summons and the acting
            // user's code.
            var resposta = _motoristaComandoServico.ReativarConvocacao(convocacao, usuario.CodigoUsuario);
            return resposta.ToJson();
        }

        [HttpGet]
        public string CarregarAlarmesConvocacao(int codigoConvocacao)
        {
            // Alarms are loaded by summons code alone, and the service result is serialized as is.
            var respostas = _motoristaConsultaServico.CarregarAlarmesConvocacao(codigoConvocacao);
            return respostas.ToJson();
        }


        public ActionResult RelatorioSinotico()
        {
            return View();
        }

        public ActionResult TermoConvocacao()
        {
            ViewBag.Matricula = "XXXXX";
            return View();
        }


        [HttpPost]
        public string SalvarAnexosConvocacao()
        {

            List<AnexoConvocacao> anexoConvocacao = new List<AnexoConvocacao>();

            // The attachment folder comes from configuration. The same setting is read again by
            // Download and DeletaAnexoConvocacao, so all three resolve names against one folder.
            var pathAnexos = System.Configuration.ConfigurationManager.AppSettings["PathArquivosConvocacao"];


            HttpFileCollectionBase files = Request.Files;


            // The whole batch is validated before anything is written, so one bad file rejects
            // every file and none reach the disk.
            if (ValidaArquivos(files)) 
            {
                // The summons code is taken from the first form field, and Int32.Parse throws if
                // it is not numeric.
                var codigo = Request.Form[0];
                var converte = Int32.Parse(codigo);
                // Example: code "15" and upload "nota.pdf" give "conv_15_nota.pdf".
                // DeletaAnexoConvocacao later splits that name on '_' to recover 15.
                var id = "conv_" + codigo + "_";

                for (int i = 0; i < files.Count; i++)
                {
                    HttpPostedFileBase file = files[i];



                    AnexoConvocacao anexoObj = new AnexoConvocacao();
                    // New records go out with Codigo 0, and the command service is left to assign
                    // the stored code.
                    anexoObj.Codigo = 0;
                    anexoObj.Apagado = "F";
                    anexoObj.DataHora = DateTime.Now;
                    anexoObj.NomeArquivo = id + file.FileName;
                    anexoObj.CodigoConvocacaoMotorista = converte;
                    anexoObj.CaminhoArquivo = Path.Combine(pathAnexos, anexoObj.NomeArquivo);


                    string fname = Path.Combine(pathAnexos, Path.GetFileName(anexoObj.NomeArquivo));
                    // Files are written during the loop, before the command call, so they are
                    // already on disk whatever the save below returns.
                    file.SaveAs(fname);
                    anexoConvocacao.Add(anexoObj);
                }
                // A single command call persists the records for the whole batch.
                var resposta = _motoristaComandoServico.SalvarAnexosConvocacao(anexoConvocacao);
                return resposta.ToJson();
            }
            else
            {
                // A rejected batch returns Sucesso false with a message, in the same response
                // shape the command service uses.
                var resposta = new RespostaComando();
                resposta.Sucesso = false;
                resposta.MensagemErro = "Arquivos não validos!";
                return resposta.ToJson(); 
            }

        }


        /// <summary>
        /// Returns false at the first file over 10,000,000 bytes or whose lowercased extension is
        /// not listed. ".PDF" passes, while ".docx" and extensionless names fail. An empty
        /// collection returns true.
        /// </summary>
        public bool ValidaArquivos(HttpFileCollectionBase files)
        {
            bool final = true;
            var validos = new[] { ".jpg", ".png", ".xls", ".pdf", ".txt", ".doc", ".jpeg" };

            for (int i = 0; i < files.Count; i++)
            {
                HttpPostedFileBase file = files[i];
                var fileExt = (Path.GetExtension(file.FileName) ?? string.Empty).ToLowerInvariant();

                FileInfo fileInfo = new FileInfo(file.FileName);

                if (file.ContentLength > 10000000 || !validos.Contains(fileExt))
                {

                    return false;
                }

            }
            return final;
        }

        [HttpGet]
        public string CarregarAnexosConvocacao(int codigoConvocacao)
        {
            // Attachments are listed by summons code, and the list is returned as the service
            // produced it.
            var respostas = _motoristaConsultaServico.CarregarAnexosConvocacao(codigoConvocacao);
            return respostas.ToJson();
        }


        //ref: http://www.c-sharpcorner.com/UploadFile/f4b9bd/download-file-from-a-directory/
        //http://stackoverflow.com/questions/36192791/multiple-file-upload-not-working-with-asp-net-mvc-5
        public ActionResult Download(string nome)
        {
            var pathAnexos = System.Configuration.ConfigurationManager.AppSettings["PathArquivosConvocacao"];
            // The requested name is combined with the attachment folder and must resolve inside it
            // before any read.
            var path = Path.Combine(pathAnexos, nome);

            try
            {
                // A name such as "..\x.txt" resolves outside the folder and gets an empty result
                // instead of file contents.
                if (!CaminhoDentroDaPasta(pathAnexos, path))
                    return new EmptyResult();

                byte[] fileBytes = System.IO.File.ReadAllBytes(path);
                // The whole file is read into memory and sent as an octet-stream under the
                // requested name.
                return File(fileBytes, System.Net.Mime.MediaTypeNames.Application.Octet, nome);
            }
            catch (Exception ex)
            {

                // Read failures, such as a missing file, are logged, and the action returns an
                // empty result.
                Logger.Error(ex);

            }
            return new EmptyResult();
        }


        [HttpPost]
        public string DeletaAnexoConvocacao(int codigo, string nome)
        {
            // O arquivo só é apagado se for o do próprio anexo, gravado por SalvarAnexosConvocacao como conv_<convocação>_<arquivo>.
            int codigoConvocacao;
            var partesNome = (nome ?? string.Empty).Split('_');
            // Example: "conv_15_nota.pdf" splits into three parts with 15 parsed, and attachment
            // 15 must list a record with this codigo and this exact name. The check runs before
            // the record is deleted, while it can still be found.
            var arquivoDoAnexo = partesNome.Length > 2 && Int32.TryParse(partesNome[1], out codigoConvocacao)
                && _motoristaConsultaServico.CarregarAnexosConvocacao(codigoConvocacao)?.Any(a => a.Codigo == codigo && a.NomeArquivo == nome) == true;
            // The record deletion runs whatever the name check found; only removing the file from
            // disk depends on it.
            var resposta = _motoristaComandoServico.DeletaAnexoConvocacao(codigo);

            if (resposta.Sucesso && arquivoDoAnexo)
            {
                var pathAnexos = System.Configuration.ConfigurationManager.AppSettings["PathArquivosConvocacao"];
                var path = Path.Combine(pathAnexos, nome);
                // The disk file is removed only inside the attachment folder and only if it
                // exists, so a missing file still reports the command's result.
                if (CaminhoDentroDaPasta(pathAnexos, path) && System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
            }

            return resposta.ToJson();
        }

        /// <summary>
        /// Both paths are made absolute and compared case-insensitively. The trailing separator
        /// keeps "C:\anexos2\a.txt" from matching folder "C:\anexos". Path errors such as invalid
        /// characters return false.
        /// </summary>
        private static bool CaminhoDentroDaPasta(string pasta, string caminho)
        {
            try
            {
                var pastaCompleta = Path.GetFullPath(pasta + Path.DirectorySeparatorChar);
                var caminhoCompleto = Path.GetFullPath(caminho);
                return caminhoCompleto.StartsWith(pastaCompleta, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        [HttpPost]
        public string SalvarLogo(HttpPostedFileBase logo, bool possuiFoto = false)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var pathLogos = ConfigurationManager.AppSettings["PathLogos"];
            // Logos are kept at PathLogos/<company code>/<user code>, using CodigoEmpresa directly
            // rather than the resolved company.
            var caminho = Path.Combine(pathLogos, usuario.CodigoEmpresa.ToString(), usuario.CodigoUsuario.ToString());

            if (logo == null)
            {
                // With no upload, the possuiFoto flag decides whether the current logo is kept or
                // removed.
                return VerificarAlteracaoLogo(possuiFoto, caminho);
            }
            else
            {
               
                if (!Directory.Exists(caminho))
                {
                    Directory.CreateDirectory(caminho);
                }

                // The upload is always stored as logo.png, replacing any earlier logo in that
                // folder.
                var path = Path.Combine(caminho, "logo.png");
                logo.SaveAs(path);
            }

            // This success message is returned only on the upload path.
            var resposta = new RespostaComando()
            {
                Sucesso = true,
                MensagemSucesso = "Logo salva com sucesso!"
            };

            return resposta.ToJson();
        }

        /// <summary>
        /// possuiFoto true leaves the folder untouched. False deletes logo.png, which reverts the
        /// user to the default logo, and reports success even when no file existed.
        /// </summary>
        private String VerificarAlteracaoLogo(bool possuiFoto, string path) 
        {
            if (possuiFoto)
            {
                var respostaNoDataLogo = new RespostaComando()
                {
                    Sucesso = true,
                    MensagemSucesso = "Nenhuma alteração na logo!"
                };
                return respostaNoDataLogo.ToJson();
            }
            else
            {
                var arquivo = Path.Combine(path, "logo.png");

                if (System.IO.File.Exists(arquivo))
                    {
                        System.IO.File.Delete(arquivo);
                    }

                var respostaUsarLogoPadrao = new RespostaComando()
                {
                    Sucesso = true,
                    MensagemSucesso = "Logo personalizada redefinida para a logo padrão!"
                };
                return respostaUsarLogoPadrao.ToJson();               
            }
        }
    }
}
