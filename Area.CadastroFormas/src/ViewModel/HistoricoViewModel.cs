/*
 * Groups a route's points with their statistics and, at construction time, builds the subset of
 * points marked as stopped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Dominio.Comum.ObjetoValor;
using Dominio.Comum.Parametros;
using Area.CadastroFormas.Models;

namespace Area.CadastroFormas.ViewModel
{
    [Serializable]
    public class HistoricoViewModel
    {
        public HistoricoViewModel(List<HistoricoModel> historicoModel,EstatisticasViewModel estatisticasViewModel)
        {
            this.Lista = historicoModel;
            this.Estatisticas = estatisticasViewModel;
            // PontosParada is a snapshot that holds the same point objects. Later changes to
            // Lista, or to a point's Parado value, do not update it, and a null list throws here.
            this.PontosParada = this.Lista.Where(e => e.Parado).ToList();
        }

        public List<HistoricoModel> Lista { get; set; }
        public List<HistoricoModel> PontosParada { get; set; }
        public EstatisticasViewModel Estatisticas { get; set; }

        
    }
}
