/*
 * Holds a vehicle's history points and statistics. It builds PontosParada from those same points
 * and tags each selected point with the image for its kind of event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Area.Veiculos.Models;
using Area.Veiculos.Resource;
using Resources;

namespace Area.Veiculos.ViewModel
{
    [Serializable]
    public class HistoricoViewModel
    {
        public HistoricoViewModel(List<HistoricoModel> historicoModel, EstatisticasViewModel estatisticasViewModel)
        {
            Lista = historicoModel;
            Estatisticas = estatisticasViewModel;
            PontosParada = new List<HistoricoModel>();
            // The three filters are mutually exclusive, so a point appears at most once. Stops
            // without a door opening come first, then stops with a door opening, then door
            // openings while moving. Points that are neither stopped nor opening a door are left
            // out. Each selected point gets PathImg set as it is added.
            PontosParada.AddRange(Lista.Where(x => x.Parado && !x.AbriuPorta).Select(x =>
            {
                x.PathImg = Resources.VeiculosImagens.PontoParada.GetImg();
                return x;
            }));
            PontosParada.AddRange(Lista.Where(x => x.Parado && x.AbriuPorta).Select(x =>
            {
                x.PathImg = Resources.VeiculosImagens.PontoParadaEAbertura.GetImg();
                return x;
            }));
            PontosParada.AddRange(Lista.Where(x => !x.Parado && x.AbriuPorta).Select(x =>
            {
                x.PathImg = Resources.VeiculosImagens.Abertura.GetImg();
                return x;
            }));
        }

        public List<HistoricoModel> Lista { get; set; }
        public List<HistoricoModel> PontosParada { get; set; }
        public EstatisticasViewModel Estatisticas { get; set; }
        public List<HistoricoModel> PontosParadaEAbertura { get; set; }
        public string PathImgPontoParada
        {
            get
            {
                return Resources.VeiculosImagens.PontoParada.GetImg();
            }
        }
    }
}
