using System;
using System.Collections.Generic;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    ///     Classe de rastreamento de ativação de setores de rota
    /// </summary>
    [Serializable]
    public class SetoresColeta
    {
        #region Propriedades

        /// <summary>
        ///     Código da coleta
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        ///     Código do setor realizado
        /// </summary>
        public int CodigoSetorRealizado { get; set; }

        /// <summary>
        ///     Data/Hora de início do rastreamento da coleta
        /// </summary>
        public DateTime? DataHoraInicio { get; set; }

        /// <summary>
        ///     Data/Hora de fim do rastreamento da coleta
        /// </summary>
        public DateTime? DataHoraFim { get; set; }

        /// <summary>
        ///     Indica se a coleta foi processada ou não pela mineração
        /// </summary>
        public string Processado { get; set; }

        /// <summary>
        ///     Código do histórico de rastreamento usado para o fim da coleta
        /// </summary>
        public int? CodigoHistorico { get; set; }

        /// <summary>
        ///     Data/Hora do histórico de rastreamento usado para o fim da coleta
        /// </summary>
        public DateTime? DataHoraHistorico { get; set; }

        #endregion

        #region Navegacao

        /// <summary>
        ///     Setor realizado
        /// </summary>
        public virtual SetorRealizado SetorRealizado { get; set; }

        /// <summary>
        ///     Rastreamento histórico
        /// </summary>
        public IEnumerable<RastreamentoHistorico> RastreamentoHistorico { get; set; }
        #endregion
    }
}
