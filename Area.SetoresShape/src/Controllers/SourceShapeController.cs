/*
 * Produces a vehicle's map icon as a PNG response, recoloured by movement and ignition state, from
 * the icon stored for its vehicle type. Access requires an authenticated user, and the type is
 * looked up through the injected query service on each request.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.Contratos.Aplicacao;
using Area.SetoresShape.Resource;
using Resources;
using InfraEstrutura;
using Area.Comum.Helpers;

namespace Area.SetoresShape.Controllers
{
    [Authorize]
    public class SourceShapeController : Controller
    {
        private readonly ISetoresShapeConsultaServico _servico;
        private static string PATH_IMG_PONTO_PARADA = ImageResource.GetImg(SetoresShapeImagens.PontoParada);

        public SourceShapeController(ISetoresShapeConsultaServico servico)
        {
            _servico = servico;
        }

        public ActionResult CarregarImgVeiculoPorTipo(int codigoTipo, int? porcentagem, bool temVelocidade, string statusIgnicao, string label)
        {
            // A missing percentage defaults to 100 before it is passed to the recolouring helper
            // along with the colour and label.
            porcentagem = porcentagem ?? 100;
            try
            {
                // Only an ignition status of "L" counts as on.
                string corAtual = RetornaCorVeiculo(temVelocidade, statusIgnicao == "L");
                byte[] veiculoImg = null;
                TipoVeiculo tipoVeiculo = _servico.CarregarTiposVeiculosPorCodigo(codigoTipo);
                byte[] img = null;
                if (tipoVeiculo != null)
                {
                    string scrIconePath = string.Empty;
                    veiculoImg = tipoVeiculo.Icone;

                    img = HelperSources.TrocarCorSVG(corAtual, veiculoImg, porcentagem.HasValue ? porcentagem.Value : 0.63f, label);

                    return File(img, "image/png");
                }
                // An unknown vehicle type, or any exception, which is logged, returns null instead
                // of an image.
                return null;
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
                return null;
            }
        }

        /// <summary>
        /// Ignition on with speed gives B0CF73, on without speed E6D75C, and off gives E6675C
        /// whatever the speed.
        /// </summary>
        private string RetornaCorVeiculo(bool temVelocidade, bool statusIgnicao)
        {
            string corAtual = string.Empty;
            if (temVelocidade && statusIgnicao)
                corAtual = "B0CF73";
            else if (!temVelocidade && statusIgnicao)
                corAtual = "E6D75C";
            else if (!statusIgnicao)
                corAtual = "E6675C";
            return corAtual;
        }
    }
}
