/*
 * Entity for one sequenced checkpoint on a route: a street between two cross streets, with a type,
 * radius, integer position, optional segment, Cumprido flag and timestamp. CodigoRota is not
 * nullable, so every record names a parent SetorRota.
 */
using System;

namespace Contexto.EditorRotas.Entidades
{
    public class SetorRotaPacman
    {
        public int Codigo { get; set; }
        public int CodigoRota { get; set; }
        public int? Sequencia { get; set; }
        public string Rua { get; set; }
        public string TransversalInicio { get; set; }
        public string TransversalFim { get; set; }
        public string Tipo { get; set; }
        public int? Raio { get; set; }
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public int? CodigoTrecho { get; set; }
        public string Cumprido { get; set; }
        public DateTime? DataHora { get; set; }
        public string Ativo { get; set; }
        public virtual SetorRota SetorRota { get; set; }
    }
}
