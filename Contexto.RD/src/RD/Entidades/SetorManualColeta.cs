using System;

namespace Contexto.RD.Entidades
{
    /// <summary>
    /// Collection window of a manual entry; both times are required.
    /// </summary>
    [Serializable]
    public class SetorManualColeta
    {
        #region Propriedades

        /// <summary>
        ///     Código da coleta
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        ///     Código do setor manual
        /// </summary>
        public int CodigoSetorManual { get; set; }

        /// <summary>
        ///     Data/Hora de início do rastreamento da coleta
        /// </summary>
        public DateTime DataHoraInicio { get; set; }

        /// <summary>
        ///     Data/Hora de fim do rastreamento da coleta
        /// </summary>
        public DateTime DataHoraFim { get; set; }

        /// <summary>
        ///     Indica se a coleta foi processada ou não pela mineração
        /// </summary>
        public string Processado { get; set; }

        /// <summary>
        ///     Indica se a coleta foi apagada logicamente ou não
        /// </summary>
        public string Apagado { get; set; }     

        #endregion

        #region Navegacao
        /// <summary>
        ///     Setor manual relacionado
        /// </summary>
        public virtual SetorManual SetorManual { get; set; } 
        #endregion
    }
}
