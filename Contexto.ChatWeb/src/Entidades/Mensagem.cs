/*
 * Chat message entity that belongs to a Conversa through CodigoConversa and has one
 * MensagemVisualizacao per recipient, which tracks receipt and viewing. Its [NotMapped] getters
 * turn stored data into display text. Status summarises Visualizacoes, the date getters format
 * DataEnviada against the local clock, and IconClass passes Icone through the Descricao extension.
 * Copy returns a shallow clone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using Aplicacao.Geral.Componente.Utils;
using InfraEstrutura.Enumeradores;

namespace Contexto.ChatWeb.Entidades
{
    [Serializable]
    public class Mensagem
    {
        #region Propriedades

        public int Codigo { get; set; }
        public int CodigoConversa { get; set; }
        public string Texto { get; set; }
        public string Identificador { get; set; }
        public int CodigoTipoUsuario { get; set; }
        public string EnviadaPor { get; set; }
        public DateTime DataEnviada { get; set; }
        public string Urgente { get; set; }
        public string TipoMensagem { get; set; }
        public string Desconsiderada { get; set; }
        public string ParaTodos { get; set; }
        /// <summary>
        /// Nullable, so IconClass returns an empty string when no icon is set.
        /// </summary>
        public TiposIcones? Icone { get; set; }
        public virtual Conversa Conversa { get; set; }
        public virtual ICollection<MensagemVisualizacao> Visualizacoes { get; set; }
        public virtual TipoUsuario TipoUsuario { get; set; }
        [NotMapped]
        public string To { get; set; }
        [NotMapped]
        public int MyId { get; set; }
        [NotMapped]
        public string _DataEnviada
        {
            get
            {
                // Time only, in the current culture's short time format, with the date dropped.
                return DataEnviada.ToShortTimeString();
            }
        }
        [NotMapped]
        public bool ExibirStatus { get; set; }
        [NotMapped]
        public string Status
        {
            get
            {
                // On a nullable date, Equals(null) is true when it has no value. The checks run in
                // order, so the least advanced recipient decides. Any row with neither date gives
                // "enviada" even if others were read. With A read and B only received, the result
                // is "entregue". "lida" needs no row lacking both dates, no row received but
                // unviewed, and at least one row with both dates. A null or empty collection falls
                // through to "enviada".
                if (Visualizacoes != null && Visualizacoes.Any(v => v.DataRecebimento.Equals(null) && v.DataVisualizacao.Equals(null)))
                    return "enviada";
                else if (Visualizacoes != null && Visualizacoes.Any(v => !v.DataRecebimento.Equals(null) && v.DataVisualizacao.Equals(null)))
                    return "entregue";
                else if (Visualizacoes != null && Visualizacoes.Any(v => !v.DataRecebimento.Equals(null) && !v.DataVisualizacao.Equals(null)))
                    return "lida";
                else
                    return "enviada";
            }
        }
        [NotMapped]
        public string _DataEnviadaShortDate
        {
            get
            {
                // Compares calendar days on the local clock: today gives "Hoje", the previous day
                // gives "Ontem", and any other day gives the culture's short date.
                if (DataEnviada.Date == DateTime.Now.Date)
                    return "Hoje";
                else if (DataEnviada.Date == DateTime.Now.AddDays(-1).Date)
                    return "Ontem";
                else
                    return DataEnviada.ToShortDateString();
            }
        }
        [NotMapped]
        public string TextoDataUltimaMensagemEnviada
        {
            get
            {
                // An unset DataEnviada (the DateTime default) yields an empty string. Otherwise
                // the result is HH:mm for today, "Ontem" for the previous day, or dd/MM/yyyy.
                if (DataEnviada == default(DateTime))
                    return "";
                else if (DataEnviada.Date == DateTime.Now.Date) // Showing time if it's today    
                    return String.Format("{0:HH:mm}", DataEnviada);
                else // Showing full date for other dates    
                {
                    if (DataEnviada.Date == DateTime.Now.AddDays(-1).Date)
                        return "Ontem";
                    else
                        return String.Format("{0:dd/MM/yyyy}", DataEnviada);
                }
            }
        }

        #endregion Propriedades
        #region Metodos Publicos
        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares the Conversa, Visualizacoes and
        /// TipoUsuario references with the original, and changes to those objects show in both.
        /// </summary>
        public object Copy()
        {
            return this.MemberwiseClone();
        }
        [NotMapped]
        public string IconClass
        {
            get
            {
                if (Icone.HasValue)
                    return Icone.Value.Descricao();
                else
                    return string.Empty;
            }
        }
        #endregion
    }
}
