/*
 * Field definition of a vertical table, linked by CodigoTabela, with a name, a friendly name,
 * string Obrigatorio and Exclusivo fields and a field-type code.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Controle.Entidades.TabelasVerticais
{
    public class TabelaVerticalCampo
    {
        public int Codigo { get; set; }
        public int CodigoTabela { get; set; }
        public string Apagado { get; set; }
        public string Descricao { get; set; }
        public string NomeAmigavel { get; set; }
        public string Obrigatorio { get; set; }
        public string Exclusivo { get; set; }
        public int CodigoCampoTipo { get; set; }
        /// <summary>
        /// NotMapped: Identificador and CampoPai exist only in memory and are never loaded or
        /// saved, so the code that reads them must fill them.
        /// </summary>
        [NotMapped]
        public string Identificador { get; set; }
        [NotMapped]
        public Boolean CampoPai { get; set; }
    }
}
