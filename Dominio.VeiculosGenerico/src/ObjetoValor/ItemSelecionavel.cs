/*
 * Describes one dropdown option: text, value, a second value, selection and visibility flags, and
 * optional nested options tagged with a dependent type.
 */
using System.Collections;
using System.Collections.Generic;
using Dominio.VeiculosGenerico.Enumeradores;
namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /**<summary>
        Descrição: Classe de ObjetoValor para itens do dropdown
        Modelo de uso: QueryInterface
        </summary>**/
    public class ItemSelecionavel
    {
        public bool Visivel {
            get
            {
                return _visivel;
            }
            set
            {
                _visivel = value;
            }
        }
        /// <summary>
        /// Starting at true makes new items visible unless set otherwise; an auto-property would
        /// start at false.
        /// </summary>
        private bool _visivel = true;

        public bool Selected { get; set; }

        public string Text { get; set; }

        public string Value { get; set; }

        public string SecondValue { get; set; } // Cor
        
        /// <summary>
        /// May be null or a deferred query.
        /// </summary>
        public IEnumerable<ItemSelecionavel> Dependentes { get; set; }

        public TiposDependentes TipoDependente { get; set; }
    }
}
