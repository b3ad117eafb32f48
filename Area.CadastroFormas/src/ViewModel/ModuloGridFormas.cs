/*
 * Describes a grid module. It exposes a constant template id, client view model name and module
 * id, plus a settable list of FormaOV items and a settable title.
 */
using System.Collections.Generic;

using Dominio.Comum.ObjetoValor;
using Dominio.CadastroFormas.ObjetoValor;
using Dominio.Comum.Parametros;

namespace Area.CadastroFormas.ViewModel
{
    public class ModuloGridFormas
    {

        public string Template
        {
            get
            {
                return "grid-formas-tpl";
            }
            // The setters keep nothing, so assigning Template, ViewModelKnockout or ModuloId never
            // changes what they return.
            set
            {
                var variavel = value;
            }
        }

        public string ViewModelKnockout
        {
            get
            {
                return "GridFormasViewModel";
            }
            set
            {
                var variavel = value;
            }
        }

        public string ModuloId
        {
            get
            {
                return "GridFormas";
            }
            set
            {
                var variavel = value;
            }
        }

        public List<FormaOV> Data { get; set; }
        public string Titulo { get; set; }
    }
}
