using System;

namespace Contexto.RD.Entidades
{
    /// <summary>
    /// Result of one checkpoint inside a compliance record.
    /// </summary>
    [Serializable]
    public class SetorCumprimentoPacman
    {
        #region Propriedades

        /// <summary>
        ///     Código do cumprimento do pacman
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        ///     Código do cumprimento
        /// </summary>
        public int CodigoCumprimento { get; set; }    

        /// <summary>
        ///     Código do pacman
        /// </summary>
        public int CodigoPacman { get; set; }

        /// <summary>
        ///     Trena do trecho, calculada com base na distância
        /// </summary>
        public int? Trena { get; set; }

        /// <summary>
        ///     Diferença da trena com base no cálculo da trena 
        /// </summary>
        public int? TrenaDelta { get; set; }

        /// <summary>
        ///     Diferença da trena com base no cálculo da trena, sem indicação de positivo/negativo
        /// </summary>
        public int? TrenaDeltaAbs { get; set; }

        /// <summary>
        ///     Indica se o trecho foi cumprido ou não
        /// </summary>
        public string Cumprido { get; set; }

        /// <summary>
        ///     Código da justificativa do pacman
        /// </summary>
        public int? CodigoJustificativa { get; set; }

        /// <summary>
        ///     Observação referente ao cumprimento do pacman. Normalmente esta observação é preenchida quando o pacman foi
        ///     queimado.
        /// </summary>
        public string Observacao { get; set; }

        /// <summary>
        ///     Indica se o cumprimento do pacman gerou alguma inconformidade. Inconformidades podem estar relacionadas a pacmans
        ///     queimados, desvio do trajeto, entre outros.
        /// </summary>
        public string Inconformidade { get; set; }

        /// <summary>
        ///     Data/Hora do cumprimento do pacman
        /// </summary>
        public DateTime? DataHora { get; set; }

        /// <summary>
        ///     Indica se o cumprimento do pacman foi processado pelo setor
        /// </summary>
        public string Processado { get; set; }

        /// <summary>
        /// Define a ordem dos pacmans que foram cumpridos no sistema.
        /// </summary>
        public int? OrdemCumprido { get; set; }

        #endregion

        #region Navegacao
        #endregion
    }
}
