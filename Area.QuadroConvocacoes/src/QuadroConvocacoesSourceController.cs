/*
 * Returns the logo image for the signed-in user's company. It first looks for a per-user file
 * under the configured logos folder. If that is absent, it uses the logo stored for the company
 * through the query service. Failing that, it uses a bundled image named after the requested
 * identifier's description. Every branch returns the bytes with the JPEG content type.
 */
using System.Web.Mvc;
using System.Web.Security;
using System.Configuration;
using System.IO;
using InfraEstrutura;
using Dominio.Comum.Contratos.Aplicacao;
using InfraEstrutura.Acesso;

using Dominio.Motoristas.Enumeradores;

namespace Area.QuadroConvocacoes.Controllers
{
    public class QuadroConvocacoesSourceController : Controller
    {

        private readonly IComumConsultaServico _comumConsultaServico;

        public QuadroConvocacoesSourceController(IComumConsultaServico comumConsultaServico)
        {
            _comumConsultaServico = comumConsultaServico;
        }



        ///quadroconvocacoessource/LogoEmpresa
        public ActionResult LogoEmpresa(IdentificadorLogoEmpresa logoEmpresa)
        {

            // The current user must be a UsuarioMembership, or usuario is null and the next lines
            // throw.
            var usuario = Membership.GetUser() as UsuarioMembership;
            var pathLogos = ConfigurationManager.AppSettings["PathLogos"];
            // For company 12 and user 34 this gives PathLogos\12\34\logo.png.
            var path = Path.Combine(pathLogos, usuario.CodigoEmpresa.ToString(), usuario.CodigoUsuario.ToString(), "logo.png");

            if (System.IO.File.Exists(path))
            {
                byte[] fileBytes = System.IO.File.ReadAllBytes(path);
                return File(fileBytes, System.Net.Mime.MediaTypeNames.Image.Jpeg);
            }
            else
            {
                var empresaLogo = _comumConsultaServico.CarregarLogoPorEmpresa(usuario.CodigoEmpresa);
                if (empresaLogo != null)
                {
                    // The company record exists but holds no logo bytes, so the bundled image is
                    // used instead.
                    if (empresaLogo.Logotipo == null)
                        return File(Server.MapPath(Url.Content(string.Format("~/Content/QuadroConvocacoes/Images/{0}.jpg", logoEmpresa.Descricao()))), System.Net.Mime.MediaTypeNames.Image.Jpeg);
                    
                    return File(empresaLogo.Logotipo, System.Net.Mime.MediaTypeNames.Image.Jpeg);
                }
                else
                    return File(Server.MapPath(Url.Content(string.Format("~/Content/QuadroConvocacoes/Images/{0}.jpg", logoEmpresa.Descricao()))), System.Net.Mime.MediaTypeNames.Image.Jpeg);
            }
        }
        

    }
}
