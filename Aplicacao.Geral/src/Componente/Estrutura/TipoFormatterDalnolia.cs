/*
 * Lists formatter kinds; most carry in a Description attribute an HTML template with {style},
 * {class} and {texto} placeholders, while Div and Hidden carry none.
 */
using System.ComponentModel;

namespace Aplicacao.Geral.Componente.Estrutura
{
    public enum TipoFormatterDalnolia
    {
        [Description("<button {style} {class}>{texto}</button>")]
        Button,
        [Description("<span {style} {class}>{texto}</span>")]
        Span,
        Div,
        Hidden,
        /// <summary>
        /// This template has no placeholders, so its markup is fixed.
        /// </summary>
        [Description("<input type='checkbox' />")]
        Checkbox,
        /// <summary>
        /// The style sits on the inner bar, and a percent sign follows the text.
        /// </summary>
        [Description("<span class='progressbar'><span class='percentage-bar' {style}></span><span class='percentage-value'>{texto}%</span></span>")]
        ProgressBar,
        [Description("<div {style} {class}>{texto}</div>")]
        HTML,
        [Description("<i {style} {class}>{texto}</i>")]
        Icone,
        [Description("<a {style} {class}>{texto}</a>")]
        LINK,
        /// <summary>
        /// Each alias takes the value of the member it names, so ButtonMetodo equals Button and the
        /// value alone cannot tell them apart.
        /// </summary>
        [Description("<button {style} {class}>{texto}</button>")]
        ButtonMetodo = Button,
        [Description("<a {style} {class}>{texto}</a>")]
        Link = LINK,
        [Description("<a {style} {class}>{texto}</a>")]
        Detalhes = LINK,
        [Description("<span {style} {class}>{texto}</span>")]
        Text = Span,
        [Description("<span {style} {class}>{texto}</span>")]
        Escrita = Span
    }
}
