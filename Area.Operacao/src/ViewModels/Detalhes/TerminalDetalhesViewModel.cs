/*
 * Pairs a list of terminal control points with a flag telling whether a terminal may be selected.
 */
using Dominio.Operacao.ObjetoValor;
using System.Collections.Generic;
using System.Web;

namespace Area.Operacao.ViewModels.Detalhes
{
    public class TerminalDetalhesViewModel
    {
        public List<TerminalPontoControle> TerminaisPontoControle { get; set; }

        public bool PermiteSelecionarTerminal { get; set; }
    }
}
