/*
 * Bundles terminals with two sets of dropdown options, justifications and invalidation
 * justifications, plus the selected value for each. The lists are public fields, not properties.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace Area.Operacao.ViewModels.Detalhes
{
    public class TerminaisEJustificativasViewModel
    {
        public List<TerminalViewModel> Terminais;
        public IEnumerable<SelectListItem> Justificativas;
        public IEnumerable<SelectListItem> JustificativasInvalidacao;

        public int JustificativaSelecionada { get; set; }
        public int JustificativaInvalidacaoSelecionada { get; set; }
    }
}
