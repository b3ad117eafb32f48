/*
 * Describes a selectable list entry with text, two string values, a visibility flag, and nested
 * dependent entries tagged by a dependency type.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using Dominio.Autenticador.Enumeradores;

namespace Dominio.Autenticador.ObjetoValor
{
    public class ItemSelecionavel
    {
        /// <summary>
        /// Backed by _visivel, which starts true, so every new item is visible until this is set to
        /// false.
        /// </summary>
        public bool Visivel
        {
            get { return this._visivel; }
            set { this._visivel = value; }
        }

        public bool Selected { get; set; }
        public string Text { get; set; }
        public string Value { get; set; }
        public string SecondValue { get; set; }
        public IEnumerable<ItemSelecionavel> Dependentes { get; set; }

        private bool _visivel = true;
        public TiposDependentes TipoDependente { get; set; }
    }
}
