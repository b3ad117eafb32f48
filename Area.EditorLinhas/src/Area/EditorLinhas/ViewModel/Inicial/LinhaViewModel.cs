using System;

namespace Area.EditorLinhas.ViewModel.Inicial
{
    /// <summary>
    /// Representação da Linha na lista inicial do editor
    /// </summary>
    public class LinhaViewModel
    {
        #region Propriedades

        public int Codigo { get; set; }
        public string Identificador { get; set; }
        public string Descricao { get; set; }
        public string Cor { get; set; }
        public DateTime? VigenciaDe { get; set; }
        public DateTime? VigenciaAte { get; set; }
        public DateTime? DataUltimaAlteracao { get; set; }
        public bool IsAtiva { get; set; }
        public bool IsEdicao { get; set; }
        public bool IsInativa { get; set; }

        /// <summary>
        /// Marca as linhas editadas por último.
        /// </summary>
        public bool Selecionada { get; set; }

        #endregion
    }
}
