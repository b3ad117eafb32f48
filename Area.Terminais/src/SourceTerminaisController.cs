/*
 * Serves stored images (company logo, vehicle-type icons, footer images) as file results typed
 * image/jpg, taking the bytes from the injected query service. Each action has the same shape: a
 * zero key skips the lookup, and any exception is logged. Both of those cases end in a null
 * result, so the caller gets an empty response rather than an error page. All four actions share
 * the same client-side cache settings.
 */
using System;
using System.Web.Mvc;
using Dominio.Terminais.Contratos.Aplicacao;
using InfraEstrutura;

namespace Area.Terminais.Controllers
{
    [AllowAnonymous]
    public class SourceTerminaisController : Controller
    {
        /// <summary>
        /// Query service set by the constructor; it is the only source of image bytes for every
        /// action here.
        /// </summary>
        private readonly ITerminaisConsultaServico _servico;

        public SourceTerminaisController(ITerminaisConsultaServico servico)
        {
            _servico = servico;
        }

        /// <summary>
        /// VaryByParam "*" makes every query parameter part of the cache key, so a new alterou
        /// value gives a separate cached response even though the body never reads it.
        /// </summary>
        [AllowAnonymous]
        [OutputCache(NoStore = true, Duration = 86400, Location = System.Web.UI.OutputCacheLocation.Client, VaryByParam = "*")]
        public ActionResult ImagemEmpresa(int codigoPainel, int alterou)
        {
            try
            {
                // A panel code of 0 skips the service call and falls through to the shared null
                // return at the end.
                if (codigoPainel != 0)
                {
                    var imagem = _servico.CarregarImagemEmpresaConfig(codigoPainel);

                    return File(imagem, "image/jpg");
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged, and control continues to the null return below.
                Logger.Error(ex);
            }
            return null;
        }

        [AllowAnonymous]
        [OutputCache(NoStore = true, Duration = 86400, Location = System.Web.UI.OutputCacheLocation.Client, VaryByParam = "*")]
        public ActionResult ImagemTipoVeiculo(int codigoTipoVeiculo, int codigoPainel)
        {
            try
            {
                if (codigoTipoVeiculo != 0)
                {
                    // Unlike ImagemTipoVeiculoCache, this lookup passes the panel code with the
                    // vehicle type rather than a company code.
                    var imagem = _servico.CarregarImagemTipoVeiculoPainel(codigoTipoVeiculo, codigoPainel);

                    return File(imagem, "image/jpg");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return null;
        }

        [AllowAnonymous]
        [OutputCache(NoStore = true, Duration = 86400, Location = System.Web.UI.OutputCacheLocation.Client, VaryByParam = "*")]
        public ActionResult ImagemTipoVeiculoCache(int codigoTipoVeiculo, int codigoEmpresa)
        {
            try
            {
                if (codigoTipoVeiculo != 0)
                {
                    var imagem = _servico.CarregarImagemTipoVeiculo(codigoTipoVeiculo, codigoEmpresa);

                    return File(imagem, "image/jpg");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return null;
        }

        [AllowAnonymous]
        [OutputCache(NoStore = true, Duration = 86400, Location = System.Web.UI.OutputCacheLocation.Client, VaryByParam = "*")]
        public ActionResult ImagemRodaPe(int img, int codigoPainel, int alterou)
        {
            try
            {
                if (codigoPainel != 0)
                {
                    var imagem = _servico.CarregarImagemRodaPe(img, codigoPainel);

                    // This is the only action that checks for missing bytes before building the
                    // file result; a null from the service becomes a null result.
                    if (imagem != null)
                        return File(imagem, "image/jpg");
                    return null;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return null;
        }
    }
}
