/*
 * Gathers a vehicle's grid item, its alarms split into pending, valid and invalid lists, and both
 * filter models. It also exposes three configuration values read on every access: the Cortex
 * switch, the AtivarFleetify switch and the Cortex URL.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using Aplicacao.Geral.Componente.Filtro;
using Area.Veiculos.Models;
using Dominio.Veiculos.ObjetoValor;

namespace Area.Veiculos.ViewModel
{
    public class VeiculoDetalhesViewModel
    {
        public VeiculoItemGrid Veiculos { get; set; }
        public List<AlarmeModel> Pendentes { get; set; }
        public List<AlarmeModel> Validos { get; set; }
        public List<AlarmeModel> Invalidos { get; set; }
        public FiltroAlarmesViewModel Filtro { get; set; }

        public FiltroDalnolia NovoFiltro { get; set; }
        public bool HabilitaCortex
        {
            get
            {
                var enabled = ConfigurationManager.AppSettings["HabilitaCortex"];                
                try
                {
                    // bool.Parse throws on a missing or non-boolean setting, and the catch turns
                    // that into false.
                    return bool.Parse(enabled);
                }
                catch
                {
                    return false;
                }
            }
        }

        public Boolean AtivarFleetify
        {
            get
            {
                string ativarFleetify = ConfigurationManager.AppSettings["AtivarFleetify"];
                Boolean ativo;
                return Boolean.TryParse(ativarFleetify, out ativo) ? ativo : false;
            }
        }

        public string UrlCortex
        {
            get
            {
                // Returned as stored; a missing key gives null.
                return ConfigurationManager.AppSettings["UrlCortex"];
            }
        }

        public VeiculoDetalhesViewModel()
        {
            // The three alarm lists start empty rather than null.
            Pendentes = new List<AlarmeModel>();
            Validos = new List<AlarmeModel>();
            Invalidos = new List<AlarmeModel>();
        }
    }
}
