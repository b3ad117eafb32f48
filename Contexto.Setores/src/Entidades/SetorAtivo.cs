using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Activation of a sector for a vehicle, with planned and actual times.
    /// </summary>
    [Serializable]
    public class SetorAtivo
    {
        #region Propriedades

        /// <summary>
        ///     Código da ativação
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        ///     Código da empresa
        /// </summary>
        public int CodigoEmpresa { get; set; }

        /// <summary>
        ///     Código do setor
        /// </summary>
        public int CodigoSetor { get; set; }

        /// <summary>
        ///     Código do veículo
        /// </summary>
        public int CodigoVeiculo { get; set; }

        /// <summary>
        ///     Código do status da ativação
        /// </summary>
        public int CodigoStatus { get; set; }

        /// <summary>
        ///     Controle da ativação
        /// </summary>
        public string Controle { get; set; }

        /// <summary>
        ///     Data/Hora da ativação
        /// </summary>
        public DateTime? DataHoraAtivacao { get; set; }

        /// <summary>
        ///     Data/Hora prevista da execução
        /// </summary>
        public DateTime? DataHoraPrevisto { get; set; }

        /// <summary>
        ///     Data/Hora de início de coleta
        /// </summary>
        public DateTime? DataHoraInicioColeta { get; set; }

        /// <summary>
        ///     Data de execução
        /// </summary>
        public DateTime? DataExecucao { get; set; }

        /// <summary>
        ///     Data/Hora do último evento gerado pela ativação
        /// </summary>
        public DateTime? DataHoraUltimoEvento { get; set; }

        /// <summary>
        ///     Código do setor realizado
        /// </summary>
        public int CodigoSetorRealizado { get; set; }

        /// <summary>
        ///     Data/Hora de inserção
        /// </summary>
        public DateTime DataHoraInsercao { get; set; }

        #endregion
    }
}
