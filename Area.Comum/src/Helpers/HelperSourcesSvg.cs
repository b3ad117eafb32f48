using System;
using System.Drawing;
using Svg;

namespace Area.Comum.Helpers
{
    public partial class HelperSources
    {
        /// <summary>
        /// Identificador do elemento do SVG que marca o sinalizador de inconformidade.
        /// </summary>
        private const string IdSinalizador = "sinalizador";

        /// <summary>
        /// Pinta o elemento e seus filhos: o que tem preenchimento de cor passa para a cor dada; o
        /// sinalizador ("sinalizador") recebe a cor do sinalizador e só fica visível quando pedido.
        /// </summary>
        private static void ChangeFill(SvgElement elemento, Color cor, bool hasSinalizador = false, Color corSinalizador = default(Color))
        {
            if (IdSinalizador.Equals(elemento.ID, StringComparison.OrdinalIgnoreCase))
            {
                elemento.Fill = new SvgColourServer(corSinalizador);

                if (elemento is SvgVisualElement visual)
                    visual.Visibility = hasSinalizador ? "visible" : "hidden";
            }
            else if (elemento.Fill is SvgColourServer && elemento.Fill != SvgPaintServer.None && elemento.Fill != SvgPaintServer.NotSet)
            {
                elemento.Fill = new SvgColourServer(cor);
            }

            foreach (var filho in elemento.Children)
                ChangeFill(filho, cor, hasSinalizador, corSinalizador);
        }
    }
}
