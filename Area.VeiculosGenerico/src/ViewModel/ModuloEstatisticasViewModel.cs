/*
 * Describes the statistics module to the client. It supplies a fixed template, the Knockout view
 * model name, the module id, the title "Estatísticas" and on and off icons, and it carries the
 * vehicle details as its data.
 */
using Area.VeiculosGenerico.Resource;
using Resources;
using System.Web;

namespace Area.VeiculosGenerico.ViewModel
{
    public class ModuloEstatisticasViewModel
    {
        public string Template { get { return "tpl-estatisticas"; } }

        public string ViewModelKnockout { get { return "EstatisticasModuloViewModel"; } }

        public string ModuloId { get { return "EstatisticasViewModel"; } }

        public VeiculoDetalhesViewModel Data { get; set; }

        public string Titulo
        {
            get { return "Estatísticas"; }
        }

        public string IconeOn
        {
            get { return VeiculosGenericoImagens.icon_dir_estatistica.GetImg(); }
        }

        public string IconeOff
        {
            get { return VeiculosGenericoImagens.icon_dir_estatistica_b.GetImg(); }
        }

    }
}
