/*
 * Message record with a description, a TiposLogicos flag, an insertion time and a company code,
 * plus a computed display string.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Controle.Enum;

namespace Contexto.Controle.Entidades
{
    public class AssistenteOpMensagens
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }        
        public TiposLogicos Apagado { get; set; }
        public DateTime DataInsercao { get; set; }
        
        /// <summary>
        /// NotMapped keeps this read-only text out of the database. It formats DataInsercao as
        /// two-digit day, month and four-digit year, then 24-hour hours and minutes; "/" and ":"
        /// are culture-specific separators, so the output depends on the current culture.
        /// </summary>
        [NotMapped]
        public string DataInsercaoFormatada {get { return DataInsercao.ToString("dd/MM/yyyy HH:mm") ; }}

        public int CodigoEmpresa { get; set; }
    }
}
