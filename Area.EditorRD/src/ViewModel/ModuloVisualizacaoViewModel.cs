/*
 * Supplies the RD visualization module's constant template id and title, plus one name that serves
 * as both Knockout view model and module id.
 */
namespace Area.EditorRD.ViewModel
{
    public class ModuloVisualizacaoViewModel
    {
        public string Template
        {
            get { return "tpl-visualizacao-rd"; }
        }

        public string Titulo
        {
            get { return "Visualização"; }
        }

        public string ViewModelKnockout
        {
            get { return "VisualizarRD"; }
        }

        public string ModuloId
        {
            get { return "VisualizarRD"; }
        }
    }
}
