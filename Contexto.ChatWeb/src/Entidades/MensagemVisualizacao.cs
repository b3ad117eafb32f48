/*
 * Per-recipient delivery record of a Mensagem, identified by Identificador and CodigoTipoUsuario.
 * A null DataRecebimento or DataVisualizacao means that step has not happened yet, which is what
 * Mensagem.Status reads. Two [NotMapped] getters format these dates for display.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.ChatWeb.Entidades
{
    [Serializable]
    public class MensagemVisualizacao
    {
        #region Propriedades
        
        public int Codigo { get; set; }
        public int CodigoMensagem { get; set; }
        public string Identificador { get; set; }
        public int CodigoTipoUsuario { get; set; }
        public DateTime? DataRecebimento { get; set; }
        public DateTime? DataVisualizacao { get; set; }
        public virtual Mensagem Mensagem { get; set; }
        public virtual TipoUsuario TipoUsuario { get; set; }
        [NotMapped]
        public string _DataRecebimentoShortDate
        {
            get
            {
                // Null gives "-", a local-clock date of today gives "Hoje", and anything else
                // gives the current culture's short date. Unlike Mensagem, there is no "Ontem"
                // case.
                if (!DataRecebimento.HasValue)
                    return "-";
                else if (DataRecebimento.Value.Date == DateTime.Now.Date)
                    return "Hoje";
                else
                    return DataRecebimento.Value.ToShortDateString();
            }
        }

        [NotMapped]
        public string _DataVisualizacaoShortDate
        {
            get
            {
                // Same rule as _DataRecebimentoShortDate, applied to DataVisualizacao.
                if (!DataVisualizacao.HasValue)
                    return "-";
                else if (DataVisualizacao.Value.Date == DateTime.Now.Date)
                    return "Hoje";
                else
                    return DataVisualizacao.Value.ToShortDateString();
            }
        }

        #endregion Propriedades
    }
}
