/*
 * Last-message summary shared as a base by the driver and group views. It holds the message code,
 * text, sender, optional sent, received and read moments, the vehicle data and an integer icon
 * code. Several read-only properties turn DataEnviada into display labels that are relative to the
 * local clock, so the same object can show different text on different days. An unset DataEnviada
 * gives an empty label in each of them.
 */
using System;
using InfraEstrutura.Enumeradores;

namespace Dominio.ChatWeb.ObjetoValor
{
    public class UltimaMsg
    {
        public int CodigoMensagem { get; set; }
        public string UltimaMensagem { get; set; }
        public string Identificador { get; set; }
        public string TipoMensagem { get; set; }
        public string EnviadaPor { get; set; }
        public DateTime? DataEnviada { get; set; }
        public DateTime? DataRecebido { get; set; }
        public DateTime? DataLido { get; set; }
        public int CodigoTipoUsuario { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoTipoVeiculo { get; set; }
        public string IdentificadorVeiculo { get; set; }
        /// <summary>
        /// Gives the sent time in the current culture's short time format, or an empty string when
        /// there is no date.
        /// </summary>
        public string _DataEnviada => !DataEnviada.HasValue ? "" : DataEnviada.Value.ToShortTimeString();

        public string Status { get; set; }

        public string _DataEnviadaShortDate
        {
            get
            {
                if (!DataEnviada.HasValue) return "";

                // Sent today gives "Hoje", sent the day before gives "Ontem", and older dates give
                // the culture's short date format.
                if (DataEnviada.Value.Date == DateTime.Now.Date) return "Hoje";
                if (DataEnviada.Value.Date == DateTime.Now.AddDays(-1).Date) return "Ontem";
                return DataEnviada.Value.ToShortDateString();
            }
        }

        public string TextoDataUltimaMensagemEnviada
        {
            get
            {
                // The default DateTime also counts as unset. A message sent today at 14:07 shows
                // "14:07", one sent yesterday shows "Ontem", and older ones show dd/MM/yyyy.
                if (DataEnviada == null || DataEnviada == new DateTime()) return "";
                else
                    if (DataEnviada.Value.Date == DateTime.Now.Date) return String.Format("{0:HH:mm}", DataEnviada);
                    else
                        if (DataEnviada.Value.Date == DateTime.Now.AddDays(-1).Date) return "Ontem";
                        else return String.Format("{0:dd/MM/yyyy}", DataEnviada);
            }
        }

        public int Icone { get; set; }

        /// <summary>
        /// Casts the stored integer straight to TiposIcones. An integer with no matching member
        /// still converts without error.
        /// </summary>
        public TiposIcones IconClass { get { return (TiposIcones)Icone; }}
    }
}
