/*
 * Declares the Histórico do Veículo tool descriptor and HistoricoViewModel. HistoricoViewModel
 * pairs a list of HistoricoModel entries with their EstatisticasViewModel and also keeps the
 * stopped entries in a list of their own.
 */
using Area.SetoresShape.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Serialization;

namespace Area.SetoresShape.ViewModel
{
    public class FerramentaHistoricoVeiculoViewModel
    {
        public string Template { get { return "template-historico-veiculo"; } }
        public string ViewModelKnockout { get { return "FerramentaHistoricoVeiculo"; } }

        public string FerramentaId { get { return "FerramentaHistoricoVeiculo"; } }

        public string Nome { get { return "Histórico do Veículo"; } }
        public string Titulo { get { return "Histórico do Veículo"; } }
        public string NomeBotao { get { return "Histórico do Veículo"; } }

        public object Data { get; set; }

        public string Icone { get { return "icon-clock"; } }
    }


    /// <summary>
    /// The Web API JSON settings ignore [Serializable], so this type is written out by its public
    /// properties.
    /// </summary>
    [Serializable]
    public class HistoricoViewModel
    {
        public HistoricoViewModel(List<HistoricoModel> historicoModel, EstatisticasViewModel estatisticas)
        {
            Lista = historicoModel;
            Estatisticas = estatisticas;
            // PontosParada is a new list filled once here. It holds the same objects as Lista, but
            // later adds or removes in Lista do not change it. A null list makes Where throw
            // ArgumentNullException.
            PontosParada = Lista.Where(a => a.Parado).ToList();
        }

        public List<HistoricoModel> Lista { get; set; }
        public List<HistoricoModel> PontosParada { get; set; }
        public EstatisticasViewModel Estatisticas { get; set; }

    }
}
