/*
 * Entity for a sector inside a macro sector, with display fields, string flags, tolerance limits
 * with their own color strings, a center point and navigation collections. CodigoMacroSetor holds
 * the key behind the MacroSetor navigation, and MacroSetor.Setor is the matching collection on the
 * other side.
 */
using System;
using System.Collections.Generic;

namespace Contexto.EditorRotas.Entidades
{
    public class Setor
    {
        public int Codigo { get; set; }
        public int CodigoMacroSetor { get; set; }
        public int CodigoTipo { get; set; }
        public string Descricao { get; set; }
        public string Apelido { get; set; }
        public int? Cor { get; set; }
        public string Apagado { get; set; }
        public string Garagem { get; set; }
        public string Frequencia { get; set; }
        public string Turno { get; set; }
        public string ChaveEstrangeira { get; set; }
        public string VerificaPacman { get; set; }
        public string Ativo { get; set; }
        public string VerificaInconformidade { get; set; }
        /// <summary>
        /// Type tolerances are nullable DateTime values, while distance tolerances are nullable
        /// integers, and each limit has its own color string.
        /// </summary>
        public DateTime? ToleranciaTipoMinimo { get; set; }
        public DateTime? ToleranciaTipoMaximo { get; set; }
        public int? ToleranciaDistanciaMinima { get; set; }
        public int? ToleranciaDistanciaMaxima { get; set; }
        public string CorTipoMin { get; set; }
        public string CorTipoMax { get; set; }
        public string CorDistanciaMinima { get; set; }
        public string CorDistanciaMaxima { get; set; }
        /// <summary>
        /// The center is stored as nullable integers, the same integer form used for coordinates in
        /// SetorArea and SetorAreaCoordenada.
        /// </summary>
        public int? CentroLatitude { get; set; }
        public int? CentroLongitude { get; set; }
        public int? Crc { get; set; }
        public string VerificaTrechoDesabilitado { get; set; }
        public virtual MacroSetor MacroSetor { get; set; }
        /// <summary>
        /// These collections are virtual so Entity Framework can lazy-load them, and they stay null
        /// until loaded or assigned because no constructor creates them.
        /// </summary>
        public virtual ICollection<SetorArea> Areas { get; set; }
        public virtual ICollection<SetorRota> SetorRota { get; set; }
        public virtual ICollection<SetorTemp> SetorTemp { get; set; }
        public virtual ICollection<SetorRotaTemp> SetorRotaTemp { get; set; }
    }
}
