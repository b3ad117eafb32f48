/*
 * Static helpers that take image bytes or files and return new PNG bytes. Raster paths load a
 * Bitmap from a MemoryStream, draw onto a new canvas with GDI+ (scaling, remapping colors, fading
 * alpha, or overlaying a photo, status dot or label), then save as PNG. SVG paths open a document
 * from a file or from SVG bytes, pass each top-level child to ChangeFill with a color parsed from
 * a hex string without '#', render it with Draw and, for the file overload, overlay a scaled
 * photo. The methods share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Svg;
using System.Xml;

namespace Area.Comum.Helpers
{
    public partial class HelperSources 
    {

        /// <summary>
        /// A new Size of 37 wide by 22 high is built on each access.
        /// </summary>
        public static Size MaximumSize => new Size
        {
            Height = 22,
            Width = 37
        };

        /// <summary>
        /// Scales by an integer percentage with truncation, e.g. 200x100 at 50 gives 100x50. A
        /// percentage that truncates either side to 0 makes the Bitmap constructor throw
        /// ArgumentException.
        /// </summary>
        public static byte[] resizeImage(byte[] image, int porcentagem)
        {
            using (var ms = new MemoryStream())
            {
                ms.Write(image, 0, image.Length);
                var original = new Bitmap(ms);

                float multiplicador = porcentagem / 100.0f;

                var input = new Bitmap(original, (int)(original.Width * multiplicador), (int)(original.Height * multiplicador));
                input.SetResolution(original.HorizontalResolution, original.VerticalResolution);
                
                using (var graphics = Graphics.FromImage(input))
                {
                    graphics.CompositingQuality = CompositingQuality.HighQuality;
                    graphics.SmoothingMode = SmoothingMode.HighQuality; 
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    // Redraws the original over the scaled copy with the high-quality settings
                    // above; the height argument stays a float.
                    graphics.DrawImage(original, 0, 0, (int)(original.Width * multiplicador), original.Height * multiplicador);
                }

                // The stream still holds the source bytes; resetting position and length makes the
                // returned array contain only the new PNG.
                ms.Position = 0;
                ms.SetLength(0);
                input.Save(ms, ImageFormat.Png);

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Builds a canvas the size of the base file scaled by the percentage and draws the base
        /// over the whole canvas. It then draws the image scaled by five points less, centered
        /// horizontally, with its top at 10% of the canvas height plus 2. Example: percentage 50,
        /// base 100x80 and image 60x60 give a 50x40 canvas and a 27x27 image at x 25-13=12, y
        /// 4+2=6.
        /// </summary>
        public static byte[] resizeImageWithBackground(byte[] image, int porcentagem, string basefile)
        {
            byte[] baseimage = null;
            using (var stream = File.OpenRead(basefile))
            {
                baseimage = CopyToArray(stream);
            }

            using (var ms = new MemoryStream())
            using (var ms2 = new MemoryStream())
            {

                ms2.Write(image, 0, image.Length);
                ms.Write(baseimage, 0, baseimage.Length);

                var original = new Bitmap(ms2);
                var baseOriginal = new Bitmap(ms);

                var colorMap = new ColorMap[1];
                colorMap[0] = new ColorMap();
                colorMap[0].OldColor = Color.FromArgb(255, 0, 0, 0);
                colorMap[0].NewColor = Color.Transparent;

                var attr = new ImageAttributes();
                attr.SetRemapTable(colorMap);

                float multiplicador = porcentagem / 100.0f;
                float multiplicadorObject = porcentagem / 100.0f;
                float multiplicadorNew = (porcentagem - 5) / 100.0f;
                
                // Canvas size comes from the base image, but its DPI comes from the overlaid
                // image.
                var input = new Bitmap((int)(baseOriginal.Width * multiplicador), (int)(baseOriginal.Height * multiplicador), PixelFormat.Format32bppPArgb);
                input.SetResolution(original.HorizontalResolution, original.VerticalResolution);

                using (var graphics = Graphics.FromImage(input))
                {
                    graphics.CompositingQuality = CompositingQuality.HighQuality;
                    graphics.SmoothingMode = SmoothingMode.HighQuality;
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphics.DrawImage(baseOriginal, input.Width / 2 - (int)( baseOriginal.Width * multiplicadorObject) / 2, input.Height / 2 - (int)(baseOriginal.Height * multiplicadorObject) / 2, (int)(baseOriginal.Width * multiplicadorObject), baseOriginal.Height * multiplicadorObject);
                    graphics.DrawImage(original, input.Width / 2 - (int)(original.Width * multiplicadorNew) / 2, (int)(input.Height * 0.1) + 2, (int)(original.Width * multiplicadorNew), original.Height * multiplicadorNew);
                }

                ms.Position = 0;
                ms.SetLength(0);
                input.Save(ms, ImageFormat.Png);

                return ms.ToArray();
            }

        }

        /// <summary>
        /// Copies from the stream's current position to its end; the input stream is not closed.
        /// </summary>
        public static byte[] CopyToArray(Stream input)
        {
            using (var ms = new MemoryStream())
            {
                input.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Builds a balloon marker: the balloon file is shrunk to 70% and its grays are recolored
        /// by gerarColorMap. The photo is shrunk to 48% and drawn at (5,6), and an optional status
        /// dot is added. hexColor comes without '#', e.g. "ff0000", and defaults to light gray
        /// "cccccc".
        /// </summary>
        public static byte[] CreateByHex(string hexColor, string pathImgPadrao, byte[] image, bool hasSinalizador, bool? hasInconformidade)
        {


            if (String.IsNullOrEmpty(hexColor))
                hexColor = "cccccc";

            // Recupera Img do Usuário
            Bitmap foto = null;
            Bitmap fotoBack = null;

            using (var ms = new MemoryStream())
            {
                ms.Write(image, 0, image.Length);
                // The Bitmap read from the stream is copied so that foto stays usable after the
                // stream is disposed at the end of this block.
                using (var lida = new Bitmap(ms))
                    foto = new Bitmap(lida);
                fotoBack = new Bitmap((int)(foto.Width * 0.48), (int)(foto.Height * 0.48));
            }

            using (var graphics = Graphics.FromImage(fotoBack))
            {
                graphics.DrawImage(foto, 0, 0, fotoBack.Width, fotoBack.Height);
            }

            // Recupera Img do balão
            var imgBalao = new Bitmap(pathImgPadrao);
            var imgBalaoBack = new Bitmap((int)(imgBalao.Width * 0.7), (int)(imgBalao.Height * 0.7));
            using (var graphics = Graphics.FromImage(imgBalaoBack))
            {
                graphics.DrawImage(imgBalao, 0, 0, imgBalaoBack.Width, imgBalaoBack.Height);
            }

            var newBalao = new Bitmap(imgBalaoBack.Width, imgBalaoBack.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            var newColor = System.Drawing.ColorTranslator.FromHtml("#" + hexColor);
            ColorMap[] colorMap = gerarColorMap(newColor);

            var ia = new ImageAttributes();
            ia.SetRemapTable(colorMap);

            using (var graphics = Graphics.FromImage(newBalao))
            {
                Rectangle rec = new Rectangle(0, 0, imgBalaoBack.Width, imgBalaoBack.Height);

                // Drawing through the remap table is what applies the new color and transparency
                // to the balloon's gray pixels.
                graphics.DrawImage(imgBalaoBack, rec, 0, 0, rec.Width, rec.Height, GraphicsUnit.Pixel, ia);
                graphics.DrawImage(fotoBack, 5, 6, fotoBack.Width, fotoBack.Height);
            }

            // An 8-pixel circle in the top-right corner, gray when hasInconformidade is null, red
            // when true and green when false.
            if (hasSinalizador)
            {
                using (Graphics g = Graphics.FromImage(newBalao))
                {
                    var color = Brushes.Gray;
                    if (hasInconformidade.HasValue)
                        color = hasInconformidade.Value ? Brushes.Red : Brushes.Green;

                    int diameter = 8;
                    var sizeEllipse = new Size(diameter, diameter);

                    // set the position of the ellipse
                    Point point = new Point(newBalao.Width - diameter, 0);

                    // create the rectangle from size and point
                    Rectangle rect = new Rectangle(point, sizeEllipse);

                    g.FillEllipse(color, rect);

                }
            }

            using (var ms = new MemoryStream())
            {
                newBalao.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Maps only opaque pure grays. The first loop runs i from 0 to 29 and turns grays 255 down
        /// to 226 into the new color. The second runs i from 30 to 249 and turns grays 0 to 219
        /// into transparent. Grays 220 to 225 and every non-gray color are drawn unchanged.
        /// </summary>
        private static ColorMap[] gerarColorMap(Color colorNew)
        {
            ColorMap[] colorMap = new ColorMap[250];

            for (int i = 0; i < colorMap.Length - 220; i++)
            {
                colorMap[i] = new ColorMap();
                colorMap[i].OldColor = Color.FromArgb(255, 255 - i, 255 - i, 255 - i);
                colorMap[i].NewColor = colorNew;
            }

            for (int i = 30; i < colorMap.Length; i++)
            {
                colorMap[i] = new ColorMap();
                colorMap[i].OldColor = Color.FromArgb(255, i - 30, i - 30, i - 30);
                colorMap[i].NewColor = Color.Transparent;
            }

            return colorMap;
        }

        /// <summary>
        /// Draws the image at 20% opacity onto a blank canvas of the same size, then adds a white
        /// bar and the resource text ImgPlanejado.
        /// </summary>
        public static byte[] Escurecer(byte[] image)
        {
            using (var ms = new MemoryStream())
            {
                ms.Write(image, 0, image.Length);
                var unchanged = new Bitmap(ms);

                var original = new Bitmap(unchanged.Width, unchanged.Height);

                var colorMatrix = new ColorMatrix();
                // ColorMatrix starts as identity; Matrix33 scales alpha, so colors stay and
                // opacity drops to a fifth.
                colorMatrix.Matrix33 = 0.2F;

                var attribute = new ImageAttributes();
                attribute.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

                var format = new StringFormat();
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Center;

                // The text is centered in this inset rectangle, not in the bar. For a 37x22 image
                // the center is (19.5, 12), inside the bar's rows 8 to 16. The bar starts at x
                // 18-25=-7 and is wider than the image.
                var rectangle = new Rectangle(2, 2, original.Width - 2, original.Height - 2);

                using (var graphics = Graphics.FromImage(original))
                {
                    graphics.DrawImage(unchanged, new Rectangle(0, 0, original.Width, original.Height), 0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attribute);
                    graphics.FillRectangle(System.Drawing.Brushes.White, new Rectangle(original.Width / 2 - (50 / 2), 8, 50, 8));
                    graphics.DrawString(Area.Comum.Resources.Geral.ImgPlanejado, new Font("MS Reference Sans Serif", 6), new SolidBrush(Color.Black), rectangle, format);
                }

                ms.Position = 0;
                ms.SetLength(0);
                original.Save(ms, ImageFormat.Png);

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Recupera o byte da imagem
        /// </summary>
        /// <param name="imagem">Imagem que será convertida em bytes</param>
        /// <returns></returns>
        public static byte[] GetByteFromImage(System.Drawing.Image imagem)
        {
            // Saves in the image's own RawFormat rather than PNG, unlike the other methods here.
            var ms = new MemoryStream();
            imagem.Save(ms, imagem.RawFormat);
            return ms.ToArray();
        }

        /// <summary>
        /// Open errors are logged and turned into a null return instead of an exception.
        /// </summary>
        private static SvgDocument GetSvgDocument(string filePath)
        {
            try
            {
                SvgDocument doc = SvgDocument.Open(filePath);
                doc = AdjustSize(doc);
                return doc;
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the same document unchanged, so GetSvgDocument's result is exactly what
        /// SvgDocument.Open produced.
        /// </summary>
        private static SvgDocument AdjustSize(SvgDocument document)
        {
            return document;
        }

        /// <summary>
        /// porcentagem is a fraction, not a 0–100 percentage as in resizeImage. With the default
        /// 0.63 a 40x40 photo becomes 25x25 and is drawn at (11,4) on the rendered SVG. The signal
        /// color stays transparent only when hasInconformidade is null; its default false gives
        /// green.
        /// </summary>
        public static byte[] TrocarCorSVG(string filePath, string colorHex, byte[] image, bool hasSinalizador = false, bool? hasInconformidade = false, float porcentagem = 0.63f)
        {
            SvgDocument doc = GetSvgDocument(filePath);
            Color colorSinalizador = Color.Transparent;
            if (hasInconformidade.HasValue)
                colorSinalizador = hasInconformidade.Value ? Color.Red : Color.Green;

            foreach (var child in doc.Children)
            {
                ChangeFill(child, System.Drawing.ColorTranslator.FromHtml("#" + colorHex), hasSinalizador, colorSinalizador);
            }
            // Rendering happens after ChangeFill so the bitmap reflects the new fills.
            Bitmap drawnDoc = doc.Draw();

            // Recupera Img do Usuário
            if (image != null)
            {

                Bitmap foto = null;
                Bitmap fotoBack = null;

                using (var ms = new MemoryStream())
                {
                    ms.Write(image, 0, image.Length);
                    using (var lida = new Bitmap(ms))
                    foto = new Bitmap(lida);
                    fotoBack = new Bitmap((int)(foto.Width * porcentagem), (int)(foto.Height * porcentagem));
                }

                using (var graphics = Graphics.FromImage(fotoBack))
                {
                    graphics.DrawImage(foto, 0, 0, fotoBack.Width, fotoBack.Height);
                }

                using (var graphics = Graphics.FromImage(drawnDoc))
                {
                    graphics.DrawImage(fotoBack, 11, 4, fotoBack.Width, fotoBack.Height);
                }
            }

            using (var ms = new MemoryStream())
            {
                drawnDoc.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The bytes are SVG XML, not a raster image. The root's second child node gets labelText
        /// as its text, so the root must have at least two child nodes. Unlike the file overload,
        /// load errors are not caught here and no photo is drawn.
        /// </summary>
        public static byte[] TrocarCorSVG(string colorHex, byte[] image, float porcentagem, string labelText)
        {
            var xmlDoc = LerImgBytes(image);

            xmlDoc.DocumentElement.ChildNodes[1].InnerText = labelText;

            SvgDocument doc = GetSvgFromXml(xmlDoc);

            foreach (var child in doc.Children)
            {
                ChangeFill(child, System.Drawing.ColorTranslator.FromHtml("#" + colorHex));
            }

            Bitmap drawnDoc = doc.Draw();

            using (var ms = new MemoryStream())
            {
                drawnDoc.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        private static SvgDocument GetSvgFromXml(XmlDocument xml)
        {
            // Builds the SVG model from the edited XmlDocument so that the label change is
            // rendered.
            return SvgDocument.Open(xml);
        }

        private static XmlDocument LerImgBytes(byte[] imgBytes)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, Load fetches no external DTDs or entities referenced by the SVG
            // bytes.
            xmlDoc.XmlResolver = null;
            using (var ms = new MemoryStream(imgBytes))
            {
                xmlDoc.Load(ms);
            }
            return xmlDoc;
        }
    }
}
