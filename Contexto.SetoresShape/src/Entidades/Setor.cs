using System;
using System.Collections.Generic;

namespace Contexto.SetoresShape.Entidades
{
    /// <summary>
    /// Service sector of a macro sector, with its tolerance rules and display colours; its type is
    /// required.
    /// </summary>
    public class Setor
    {
        public int Codigo { get; set; }
        public int CodigoMacroSetor { get; set; }
        /// <summary>
        /// CodigoTipo is a non-nullable int, so the required type link cannot be left empty; an
        /// unset value is sent as 0.
        /// </summary>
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
        public DateTime? ToleranciaTipoMinimo { get; set; }
        public DateTime? ToleranciaTipoMaximo { get; set; }
        public int? ToleranciaDistanciaMinima { get; set; }
        public int? ToleranciaDistanciaMaxima { get; set; }
        public string CorTipoMin { get; set; }
        public string CorTipoMax { get; set; }
        public string CorDistanciaMinima { get; set; }
        public string CorDistanciaMaxima { get; set; }
        public int? CentroLatitude { get; set; }
        public int? CentroLongitude { get; set; }
        public int? Crc { get; set; }
        public string VerificaTrechoDesabilitado { get; set; }

        /// <summary>
        /// The navigations are virtual so EF can lazy-load them through a proxy when lazy loading
        /// is enabled. Otherwise they stay null unless included in the query.
        /// </summary>
        public virtual SetoresTipo SetorTipo { get; set; }
        public virtual ICollection<SetorArea> Areas { get; set; }
    }
}
