using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Daily compliance record of a route within a sector, keyed by date and weekday.
    /// </summary>
    [Serializable]
    public class SetorCumprimento
    {
        #region Propriedades
        /// <summary>
        /// Código
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Código do setor
        /// </summary>
        public int CodigoSetor { get; set; }

        /// <summary>
        /// Código da Rota
        /// </summary>
        public int CodigoRota { get; set; }

        /// <summary>
        /// Data de cumprimento
        /// </summary>
        public DateTime? DataCumprimento { get; set; }

        /// <summary>
        /// Dia da semana do cumprimento
        /// </summary>
        public int DiaSemana { get; set; }

        /// <summary>
        /// Indica se o setor cumprimento ainda está ativo
        /// </summary>
        public string Ativo { get; set; }

        /// <summary>
        /// DataHora de criação
        /// </summary>
        public DateTime? DataHoraCriacao { get; set; }

        /// <summary>
        /// indica se o cumprimento foi encerrado
        /// </summary>
        public string Encerrado { get; set; }

        /// <summary>
        /// Indica se o cumprimento entrou no processo de encerramento
        /// </summary>
        public string Minerado { get; set; }

        /// <summary>
        /// Soma dos KM dos trechos do Setor
        /// </summary>
        public int? PercursoPacmanTotal { get; set; }

        /// <summary>
        /// Somatório dos Km dos trechos cumpridos com ta trena com valor acima de 0
        /// </summary>
        public int? PercursoPacmanQueimado { get; set; }
        
        #endregion
    }
}
