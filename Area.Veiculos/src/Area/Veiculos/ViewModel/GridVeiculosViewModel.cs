/*
 * Describes the vehicles grid module: fixed template, Knockout view model and title, a module id
 * from the IdentificadoresModulos enum description, statistics icon paths, the vehicle data, and
 * an RFID flag from configuration.
 */
using System;
using System.Configuration;
using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Area.Veiculos.Resource;

namespace Area.Veiculos.ViewModel
{
    public class GridVeiculosViewModel
    {
        public GridVeiculosViewModel()
        {
            // Data starts as a VeiculosViewModel whose vehicle list is explicitly null, so Data
            // itself is not null after construction unless it is reassigned.
            Data = new VeiculosViewModel() {Veiculos = null};
        }

        public string Template
        {
            get
            {
                return "grid-veiculos-tpl";
            }
        }

        public string ViewModelKnockout
        {
            get
            {
               return "VeiculosGridModuloViewModel";
            }
        }

        public string ModuloId
        {
            get
            {
                return IdentificadoresModulos.Veiculos.GetDescricao();
            }
        }


        public VeiculosViewModel Data { get; set; }

        public string Titulo
        {
            get { return "Veículos"; }            
        }

        public string IconeOn
        {
            get { return Resources.VeiculosImagens.icon_dir_estatistica.GetImg(); }            
        }

        public string IconeOff
        {
            get { return Resources.VeiculosImagens.icon_dir_estatistica_b.GetImg(); }
        }


        public bool ExibeAlarmes { get; set; }

        public bool UsaRfid
        {
            get
            {
                // Same ClienteRFID rule as above: a missing key gives false, and non-boolean text
                // throws FormatException.
                return Convert.ToBoolean(ConfigurationManager.AppSettings["ClienteRFID"]);
            }
        }

    }
}
