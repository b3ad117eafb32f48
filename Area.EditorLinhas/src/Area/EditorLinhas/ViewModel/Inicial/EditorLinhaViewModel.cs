using System.Collections.Generic;
using Area.EditorLinhas.ViewModel.Configuracao;
using Area.EditorLinhas.ViewModel.Entidades;

namespace Area.EditorLinhas.ViewModel.Inicial
{
    /// <summary>
    /// Tudo o que a tela do editor carrega de uma linha: a linha, seus enlaces, terminais e pontos de ônibus,
    /// os terminais da empresa e os parâmetros da empresa
    /// </summary>
    public class EditorLinhaViewModel
    {
        #region Propriedades

        public LinhaEditarViewModel Linha { get; set; }
        public EnlaceViewModel NovoEnlace { get; set; }
        public LinhaEntidadeViewModel NovaEntidade { get; set; }

        public IEnumerable<EnlaceViewModel> Enlaces { get; set; }
        public IEnumerable<LinhaEntidadeViewModel> Terminais { get; set; }
        public List<LinhaEntidadeViewModel> PontosOnibus { get; set; }

        public IEnumerable<TerminalViewModel> TodosTerminais { get; set; }
        public List<int> TerminaisLinha { get; set; }

        /// <summary>
        /// Pontos de ônibus da linha já em JSON.
        /// </summary>
        public string PontosOnibusLinha { get; set; }

        public ParametrosEmpresaViewModel ParametrosEmpresa { get; set; }

        public bool isNovaLinha { get; set; }
        public bool sucess { get; set; }
        public string error { get; set; }

        #endregion
    }
}
