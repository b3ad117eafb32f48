using System.Collections.Generic;
using Area.EditorLinhas.ViewModel.Configuracao;

namespace Area.EditorLinhas.ViewModel.Entidades
{
    /// <summary>
    /// Representação do desvio de um enlace, com seus pontos
    /// </summary>
    public class DesvioViewModel
    {
        #region Propriedades

        public int Codigo { get; set; }
        public int CodigoEnlace { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
        /// <summary>
        /// Both bounds are nullable, so a desvio can lack a start index, an end index or both.
        /// </summary>
        public int? IndexInicial { get; set; }
        public int? IndexFinal { get; set; }
        public IEnumerable<PontosDesvioViewModel> ListaPontos { get; set; }

        #endregion
    }
}
