/*
 * Represents one contested segment of a contest, ordered by Sequencia, with optional coordinates,
 * an address and an approval string. It also links to its route segment and to the history notes
 * about it.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Setores.Entidades
{
    public class ContestacaoTrecho
    {
        public int Codigo { get; set; }
        public int CodigoContestacao { get; set; }
        public int? CodigoTrecho { get; set; }

        public int Sequencia { get; set; }
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public string Endereco { get; set; }
        public string Aprovado { get; set; }
        public virtual Contestacao Contestacao { get; set; }
        public virtual SetorRotaPacman SetorRotaPacman { get; set; }
        public virtual System.Collections.Generic.ICollection<ContestacaoHistoricoTrecho> ContestacaoHistoricoTrecho { get; set; }
        
        /// <summary>
        /// Neither this property nor Justificativa below is stored, so after a query both are empty
        /// until a caller fills them.
        /// </summary>
        [NotMapped]
        public string Descricao { get; set; }
        
        [NotMapped] 
        public int? Justificativa { get; set; }
    }
}
