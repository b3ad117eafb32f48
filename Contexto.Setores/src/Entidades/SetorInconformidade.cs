using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Non-compliance within a compliance record, spanning a range of segments and times.
    /// </summary>
    [Serializable]
    public class SetorInconformidade
    {      
        #region Propriedades

        /// <summary>
        /// Código 
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Código do cumprimento vinculado a inconformidade
        /// </summary>
        public int CodigoCumprimento { get; set; }

        /// <summary>
        /// Código do veículo 
        /// </summary>
        public int CodigoVeiculo { get; set; }

        /// <summary>
        /// Código do dispositivo
        /// </summary>
        public int CodigoDispositivo { get; set; }

        /// <summary>
        /// Número da inconformidade
        /// </summary>
        public int? NumeroInconformidade { get; set; }

        /// <summary>
        /// Número de pacmans queimados
        /// </summary>
        public int? NumeroQueimados { get; set; }

        /// <summary>
        /// Código do trecho onde foi iniciada a inconformidade
        /// </summary>
        public int? SequenciaInicio { get; set; }

        /// <summary>
        /// Código do trecho onde foi finalizada a inconformidade
        /// </summary>
        public int? SequenciaFim { get; set; }

        /// <summary>
        /// Data/Hora de início
        /// </summary>
        public DateTime? DataHoraInicio { get; set; }

        /// <summary>
        /// Data/Hora de fim
        /// </summary>
        public DateTime? DataHoraFim { get; set; }

        #endregion
    }
}
