/*
 * Turns a HistoricoExecucaoFCVQuery into view models for its terminals, links and tracking
 * records, and keeps its description as is.
 */
using Dominio.Operacao.ObjetoValor;
using System.Collections.Generic;
using System.Linq;

namespace Area.Operacao.ViewModels.Detalhes
{
    public class HistoricoExecucaoFCVViewModel
    {
        public string Descricao { get; set; }

        public IEnumerable<HistoricoExecucaoFCVTerminalViewModel> Terminais { get; set; }

        public IEnumerable<HistoricoExecucaoFCVEnlancesViewModel> Enlaces { get; set; }

        public IEnumerable<HistoricoExecucaoFCVRastreamentoViewModel> Rastreamentos { get; set; }

        public HistoricoExecucaoFCVViewModel(HistoricoExecucaoFCVQuery query)
        {
            Descricao = query.Descricao;
            Terminais = query.Terminais.Select(x => new HistoricoExecucaoFCVTerminalViewModel(x)).AsEnumerable();
            // Grouping each link by itself, using the element's own equality, leaves one entry per
            // distinct link. None of the Select results are materialized, so the wrappers are
            // created anew on each enumeration.
            Enlaces = query.Enlaces.GroupBy(x => x, x => x).Select(x => new HistoricoExecucaoFCVEnlancesViewModel(x.Key)).AsEnumerable();
            Rastreamentos = query.Rastreamentos.Select(x => new HistoricoExecucaoFCVRastreamentoViewModel(x)).AsEnumerable();
        }
    }
}
