/*
 * A selectable option with display text, a value and a second value, nesting dependent options
 * into a tree.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using Dominio.Controle.Especificacao;

namespace Dominio.Controle.ObjetoValor
{
    public class ItemSelecionavel
    {
        /// <summary>
        /// Visible starts as true while Selected starts as false, so a new item shows, unselected,
        /// until hidden.
        /// </summary>
        private bool _visivel = true;
        public bool Visivel
        {
            get{ return _visivel; }
            set{ _visivel = value; }
        }

        public bool Selected { get; set; }

        public string Text { get; set; }

        public string Value { get; set; }

        public string SecondValue { get; set; }

        public IEnumerable<ItemSelecionavel> Dependentes { get; set; }
    }
}
