using System;
using System.Collections.Generic;

namespace Contexto.RD.Entidades
{
    /// <summary>
    /// Executed run of a sector by a vehicle, created either by mining or manually.
    /// </summary>
    [Serializable]
    public class SetorRealizado
    {
        /// <summary>
        ///     Código do setor realizado
        /// </summary> 
        public int Codigo { get; set; }

        /// <summary>
        ///     Código do setor
        /// </summary>
        public int? CodigoSetor { get; set; }

        /// <summary>
        ///     Código do veículo relacionado ao setor realizado
        /// </summary>
        public int? CodigoVeiculo { get; set; }

        /// <summary>
        ///     Controle de ativação do setor realizado
        /// </summary>
        public string Controle { get; set; }

        /// <summary>
        ///     Data/Hora de início da execução
        /// </summary>
        public DateTime? DataHoraInicio { get; set; }

        /// <summary>
        ///     Data/Hora de fim da execução
        /// </summary>
        public DateTime? DataHoraFim { get; set; }

        /// <summary>
        ///     Data da execução
        /// </summary>
        public DateTime? DataExecucao { get; set; }

        /// <summary>
        ///     Data/Hora da finalização
        /// </summary>
        public DateTime? DataHoraFinalizacao { get; set; }

        /// <summary>
        ///     Código do status de abertura
        /// </summary>
        public int? StatusAbertura { get; set; }

        /// <summary>
        ///     Código do status de fechamento
        /// </summary>
        public int? CodigoStatus { get; set; }

        /// <summary>
        ///     Controle esperado pela ativação
        /// </summary>
        public string ControleEsperado { get; set; }

        /// <summary>
        ///     Latitude do veículo
        /// </summary>
        public int? Latitude { get; set; }

        /// <summary>
        ///     Longitude do veículo
        /// </summary>
        public int? Longitude { get; set; }

        /// <summary>
        ///     Código do setor cumprimento do setor realizado
        /// </summary>
        public int? CodigoSetorCumprimento { get; set; }

        /// <summary>
        ///     Data/Hora da inserção
        /// </summary>
        public DateTime DataHoraInsercao { get; set; }

        /// <summary>
        ///     Indica se o setor realizado entrou no processo de mineração
        /// </summary>
        public string Minerado { get; set; }

        /// <summary>
        ///     Indica se o setor realizado já foi processado pela mineração
        /// </summary>
        public string Processado { get; set; }

        /// <summary>
        ///     Indica se o setor realizado foi reprovado pelo usuário
        /// </summary>
        public string Reprovado { get; set; }

        /// <summary>
        ///     Código do status do setor realizado
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        ///     Tipo de criação, isto é, de que forma o setor realizado foi criado (pela mineração ou manualmente)
        /// </summary>
        public string TipoCriacao { get; set; }

        /// <summary>
        /// Indica se o aginamento gerou inconformidade de pressão de pneu
        /// </summary>
        public string Inconformidade { get; set; }

        /// <summary>
        /// Indica se o aginamento gerou inconformidade de tempo de trena
        /// </summary>
        public string InconformidadeTrena { get; set; }

        #region Navegacao

        /// <summary>
        ///     Veículo
        /// </summary>
        public virtual Veiculo Veiculo { get; set; }

        /// <summary>
        ///     Apontamentos realizados vinculados ao setor realizado
        /// </summary>
        public virtual ICollection<SetorManual> SetoresManuais { get; set; }

        #endregion
    }
}
