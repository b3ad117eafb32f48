/*
 * Serializable setor entity with macro setor and type codes, time and distance tolerances with
 * their colours, a centre point and a collection of SetorArea shapes. Three unmapped fields carry
 * an operation code and the operation and macro setor names, and code fills them in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class Setor
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoMacroSetor { get; set; }
        public Int32 CodigoTipo { get; set; }
        public string Descricao { get; set; }
        public string Apelido { get; set; }
        public Int32? Cor { get; set; }
        public string Apagado { get; set; }
		public string Garagem { get; set; }
		public string Frequencia { get; set; }
		public string Turno { get; set; }
		public string ChaveEstrangeira { get; set; }
        public string VerificaPacman { get; set; }
        public string Ativo { get; set; }
        public string VerificaInconformidade { get; set; }
        /// <summary>
        /// Time tolerances are stored as nullable DateTime values, while distance tolerances are
        /// nullable integers.
        /// </summary>
        public DateTime? ToleranciaTipoMinimo { get; set; }
        public DateTime? ToleranciaTipoMaximo { get; set; }
        public Int32? ToleranciaDistanciaMinima { get; set; }
        public Int32? ToleranciaDistanciaMaxima { get; set; }
        public string CorTipoMin { get; set; }
        public string CorTipoMax { get; set; }
        public string CorDistanciaMinima { get; set; }
        public string CorDistanciaMaxima { get; set; }
        public Int32? CentroLatitude { get; set; }
        public Int32? CentroLongitude { get; set; }
        public Int32? Crc { get; set; }
        public string VerificaTrechoDesabilitado { get; set; }

        public virtual ICollection<SetorArea> Areas { get; set; }

        /// <summary>
        /// Both are getter-only constants: Checked always reads false and Visivel always reads
        /// true, whatever the entity holds.
        /// </summary>
        public bool Checked { get { return false; } }
        public bool Visivel { get { return true; } }
        /// <summary>
        /// The NotMapped members are never read from or written to the database, so they stay zero
        /// or null until code assigns them.
        /// </summary>
        [NotMapped]
        public Int32 CodigoOperacao { get; set; }
        [NotMapped]
        public string Operacao { get; set; }
        [NotMapped]
        public string MacroSetor { get; set; }
    }
}
