/*
 * Describes the statistics module panel: fixed template, Knockout view model, module id and title,
 * statistics icon paths, and the vehicle detail data it shows.
 */
using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Area.Veiculos.Resource;
using Resources;

namespace Area.Veiculos.ViewModel
{
    public class ModuloEstatisticasViewModel
    {
        public string Template
        {
            get
            {
                return "tpl-estatisticas";
            }
        }

        public string ViewModelKnockout
        {
            get
            {
               return "EstatisticasModuloViewModel";
            }
        }

        public string ModuloId
        {
            get
            {
              // Unlike the grid modules, the module id here is a literal string rather than an
              // IdentificadoresModulos description.
              return "EstatisticasViewModel";
            }
        }

        public VeiculoDetalhesViewModel Data { get; set; }

        public string Titulo
        {
            get { return "Estatísticas"; }            
        }

        public string IconeOn
        {
            get { return Resources.VeiculosImagens.icon_dir_estatistica.GetImg(); }
        }

        public string IconeOff
        {
            get { return Resources.VeiculosImagens.icon_dir_estatistica_b.GetImg(); }
        }
    }
}
