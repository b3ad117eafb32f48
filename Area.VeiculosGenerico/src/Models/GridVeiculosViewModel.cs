/*
 * Describes the vehicle grid module to the view: a constant template, Knockout view-model name and
 * title, a module id from the IdentificadoresModulos description, on and off icon paths, and flags
 * for showing alarms and details.
 */
using InfraEstrutura;
using System.Web;
using System.Web.Mvc;
using Area.Comum.Enumeradores;
using Area.VeiculosGenerico.ViewModel;
using Resources;

// ReSharper disable once CheckNamespace
namespace Area.VeiculosGenerico.Models
{
    public class GridVeiculosViewModel
    {
        public GridVeiculosViewModel()
        {
            // Data starts with no grid rows and a new filter model, so a view can read
            // Data.Filtros.FiltrosDisponiveis before any rows are loaded.
            Data = new VeiculosViewModel() { VeiculosGrid = null, Filtros = new FiltrosVeiculosModel() };
        }

        public string Template
        {
            get { return "grid-veiculos-tpl"; }
        }

        public string ViewModelKnockout
        {
            get { return "VeiculosGridModuloViewModel"; }
        }

        public string ModuloId
        {
            get { return IdentificadoresModulos.Veiculos.Descricao(); }
        }

        public VeiculosViewModel Data { get; set; }

        public string Titulo
        {
            get { return "Veículos"; }
        }

        public string IconeOn
        {
            get { return Area.VeiculosGenerico.Resource.ImageResource.GetImg(Resources.VeiculosGenericoImagens.icon_dir_estatistica); }
        }

        public string IconeOff
        {
            get { return Area.VeiculosGenerico.Resource.ImageResource.GetImg(Resources.VeiculosGenericoImagens.icon_dir_estatistica_b); }
        }

        public bool ExibeAlarmes { get; set; }

        public bool ExibeDetalhes { get; set; }
    }
}
