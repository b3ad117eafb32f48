/*
 * Describes the vehicle-detail alarms grid module: fixed template, Knockout view model and title,
 * a module id from the IdentificadoresModulos enum description, on/off icon paths resolved through
 * ImageResource, the detail data, and an RFID flag read from configuration.
 */
using System;
using System.Configuration;
using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Area.Veiculos.Resource;
using Resources;

namespace Area.Veiculos.ViewModel
{
    public class GridVeiculoDetalhesViewModel
    {
        public GridVeiculoDetalhesViewModel()
        {
        }

        public string Template
        {
            get
            {
                return "grid-detalhes-veiculo-tpl";
            }
        }
        
        public string ViewModelKnockout
        {
            get
            {
                return "VeiculoDetalhesGridModuloViewModel";
            }
        }

        public string ModuloId
        {
            get
            {
                return IdentificadoresModulos.DetalheVeiculos.GetDescricao();
            }
        }

        public VeiculoDetalhesViewModel Data { get; set; }

        public string Titulo
        {
            get { return "Alarmes"; }            
        }

        public string IconeOn
        {
            get { return Resources.VeiculosImagens.icon_dir_alarmes.GetImg(); }            
        }

        public string IconeOff
        {
            get { return Resources.VeiculosImagens.icon_dir_alarmes_b.GetImg(); }
        }
       

        public bool ExibeAlarmes { get; set; }

        public bool UsaRfid
        {
            get
            {
                // Read from the ClienteRFID setting on each access. A missing key gives false,
                // while non-boolean text makes Convert.ToBoolean throw FormatException.
                return Convert.ToBoolean(ConfigurationManager.AppSettings["ClienteRFID"]);
            }
        }

    }
}
