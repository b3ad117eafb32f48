/*
 * Selectable list item with Text, Value, selection and visibility flags, plus optional dependent
 * items. The comparers in Especificacao.Comparador compare these items by Value or by Text.
 */
using Dominio.Comum.Enumeradores;
using System.Collections.Generic;

namespace Dominio.Comum.ObjetoValor
{
    public class ItemSelecionavel
    {
        /// <summary>
        /// Defaults to true, so new items are visible until Visivel is set to false.
        /// </summary>
        private bool _visivel = true;
        public ItemSelecionavel() { }
        public ItemSelecionavel(string text, string value)
        {
            Text = text;
            Value = value;
        }
        public bool Visivel
        {
            get { return _visivel; }
            set { _visivel = value; }
        }
        public bool Selected { get; set; }
        public string Text { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// Null unless assigned; it is not initialised to an empty sequence.
        /// </summary>
        public IEnumerable<ItemSelecionavel> Dependentes { get; set; }
        public string SecondValue { get; set; }
        public TiposDependentes TipoDependente { get; set; }
    }
}
