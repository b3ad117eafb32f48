/*
 * Serves map and legend images as PNG responses. Three actions draw circular marker icons with
 * System.Drawing into a 40 by 40 transparent bitmap. Two of them can write a sequence number,
 * rescaled by FindFont to fit inside the circle, and the pacman variant picks its fill colour
 * through GetColorPacman. Two other actions read stored icon bytes through the injected
 * ISetoresConsultaServico and ask the browser to cache them for a day. One returns null when
 * nothing is found; the other falls back to a static image under Content/Images.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Web.Http;
using Contexto.Setores.Entidades;
using Dominio.Setores.Contratos.Aplicacao;
using Dominio.Setores.Enumeradores;
using Dominio.Setores.ObjetoValor;
using InfraEstrutura;
using Image = System.Drawing.Image;

namespace Area.Setores.Controllers
{
    public class SetoresSourceController : System.Web.Mvc.Controller
    {
        private readonly ISetoresConsultaServico _servico;

        public SetoresSourceController(ISetoresConsultaServico servico)
        {
            _servico = servico;
        }

        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }

        public System.Web.Mvc.ActionResult MontarIconeMarker(bool itemSelecionado, bool itemContestado, int sequencia)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                var bmp = new Bitmap(40, 40, PixelFormat.Format32bppPArgb);
                // The circle's bounding box runs from (10,10) to (38,38) inside the 40 by 40
                // bitmap. This leaves a 10 pixel margin on the top and left but only 2 on the
                // right and bottom.
                var rect = new Rectangle(10, 10, 28, 28);

                using (Graphics graph = Graphics.FromImage(bmp))
                {
                    var brush = new SolidBrush(itemSelecionado ? Color.Orange : Color.White);

                    // The outline is drawn before the fill, so the fill covers the inner half of
                    // the 3 pixel stroke and only its outer part stays visible as the border.
                    graph.DrawEllipse(new Pen(Color.Black, 3), rect);
                    graph.FillEllipse(brush, rect);

                    // The number is written only for selected or contested items. Selection also
                    // turns the fill orange instead of white.
                    if (itemSelecionado || itemContestado)
                    {
                        var fontSequencia = new Font("Arial", 10);
                        var stringBrush = new SolidBrush(Color.Black);
                        var sf = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

                        graph.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

                        // The 10 point Arial font is only a starting size. FindFont rescales it so
                        // the number fills the 28 by 28 box, and the centred StringFormat places
                        // it in the middle of the circle.
                        var fittedFont = FindFont(graph, sequencia.ToString(), rect.Size, fontSequencia);
                        graph.DrawString(sequencia.ToString(), fittedFont, stringBrush, rect, sf);
                    }
                }

                // PNG keeps the transparent pixels of the 32-bit ARGB bitmap around the circle.
                bmp.Save(ms, ImageFormat.Png);

                Response.ContentType = "image/png";
                return File(ms.ToArray(), "image/png");
            }
        }

        public System.Web.Mvc.ActionResult MontarIconePacmanContestacao(bool itemSelecionado, bool itemContestado, int sequencia, bool itemJustificado)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                var width = 40;
                var height = 40;
                var bmp = new Bitmap(width, height, PixelFormat.Format32bppPArgb);
                // The box is derived from the bitmap size: 40/4 = 10 for the corner and 40/2 = 20
                // for each side. This gives a 20 by 20 circle, smaller than the 28 by 28 marker
                // circle.
                var rect = new Rectangle(width / 4, height / 4, width / 2, height / 2);

                using (Graphics graph = Graphics.FromImage(bmp))
                {
                    // The fill colour comes from GetColorPacman, where selection takes precedence
                    // over justification.
                    var brush = new SolidBrush(GetColorPacman(itemSelecionado, itemJustificado));

                    graph.DrawEllipse(new Pen(Color.Black, 3), rect);
                    graph.FillEllipse(brush, rect);

                    if (itemSelecionado || itemContestado)
                    {
                        var fontSequencia = new Font("Arial", 9);
                        var stringBrush = new SolidBrush(Color.Black);
                        var sf = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

                        graph.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

                        var fittedFont = FindFont(graph, sequencia.ToString(), rect.Size, fontSequencia);
                        graph.DrawString(sequencia.ToString(), fittedFont, stringBrush, rect, sf);
                    }
                }

                bmp.Save(ms, ImageFormat.Png);

                Response.ContentType = "image/png";
                return File(ms.ToArray(), "image/png");
            }
        }

        private Color GetColorPacman(bool itemSelecionado, bool itemJustificado)
        {
            // Checked in order: selected gives orange even when the item is also justified,
            // justified alone gives green, and neither gives yellow.
            if (itemSelecionado)
                return Color.Orange;
            else if (itemJustificado)
                return Color.Green;
            else return Color.Yellow;
        }

        /// <summary>
        /// Scales the preferred font so the measured text fits the box in both directions, using
        /// the smaller of the two ratios. For example, text measuring 14 wide by 16 high in a 28 by
        /// 28 box gives ratios of 2 and 1.75, so a 10 point font becomes 17.5 points. Because the
        /// ratio can exceed 1, short text is enlarged as well as long text shrunk.
        /// </summary>
        private Font FindFont(Graphics graphics, string longString, Size Room
                            , Font PreferedFont)
        {
            // Compute actual size, scale to fit
            SizeF RealSize = graphics.MeasureString(longString, PreferedFont);
            float HeightScaleRatio = Room.Height / RealSize.Height;
            float WidthScaleRatio = Room.Width / RealSize.Width;

            float ScaleRatio = (HeightScaleRatio < WidthScaleRatio)
                               ? HeightScaleRatio : WidthScaleRatio;

            float ScaleFontSize = PreferedFont.Size * ScaleRatio;

            return new Font(PreferedFont.FontFamily, ScaleFontSize);
        }

        /// <summary>
        /// Draws a fixed blue circle with the same geometry and outline as MontarIconeMarker, but
        /// with no number and no parameters.
        /// </summary>
        public System.Web.Mvc.ActionResult MontarIconeMarkerAzul()
        {
            using (var ms = new System.IO.MemoryStream())
            {
                var bmp = new Bitmap(40, 40, PixelFormat.Format32bppPArgb);
                var rect = new Rectangle(10, 10, 28, 28);

                using (Graphics graph = Graphics.FromImage(bmp))
                {
                    var brush = new SolidBrush(Color.Blue);

                    graph.DrawEllipse(new Pen(Color.Black, 3), rect);
                    graph.FillEllipse(brush, rect);

                }

                bmp.Save(ms, ImageFormat.Png);

                Response.ContentType = "image/png";
                return File(ms.ToArray(), "image/png");
            }
        }

        /// <summary>
        /// Duration is in seconds, so the browser may reuse the image for one day. VaryByParam "*"
        /// keeps a separate cached copy for each codigoTipo.
        /// </summary>
        [System.Web.Mvc.OutputCache(Location = System.Web.UI.OutputCacheLocation.Client, Duration = 86400, VaryByParam = "*")]
        public System.Web.Mvc.ActionResult CarregarImgVeiculoPorTipo(int codigoTipo)
        {
            try
            {
                var tipoVeiculo = _servico.CarregarTiposVeiculosPorCodigo(codigoTipo);
                if (tipoVeiculo != null)
                    return File(tipoVeiculo.Icone, "image/png");
                // When no vehicle type is found, or when the lookup throws and the exception has
                // been logged, the action returns null instead of an image.
                return null;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// NoStore adds a no-store directive on top of the one-day client cache setting. The int
        /// tipoReferencia is cast directly to TipoReferencia for the lookup.
        /// </summary>
        [System.Web.Mvc.OutputCache(NoStore = true, Location = System.Web.UI.OutputCacheLocation.Client, Duration = 86400, VaryByParam = "*")]
        public System.Web.Mvc.ActionResult ImagemTipoReferencia(int codigoTipoReferencia, int tipoReferencia)
        {
            var tipoImagem = _servico.CarregarTipoReferenciaFormaPorCodigoDoTipo(codigoTipoReferencia, (TipoReferencia)tipoReferencia);

            if (tipoImagem != null)
            {
                this.Response.ContentType = "image/png";
                return File(tipoImagem.Icone, "image/png");
            }

            // Fallback when no icon is stored: the app-relative path is resolved to a physical
            // file and streamed as PNG. Unlike CarregarImgVeiculoPorTipo, this action always
            // returns an image.
            return File(Server.MapPath(Url.Content("~/Content/Images/icone_veiculo.png")), "image/png");
        }
    }
}
