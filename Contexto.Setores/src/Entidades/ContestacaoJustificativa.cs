/*
 * Records a justification entered for a sector on a collection date, with integer coordinates, an
 * address, a justification code, an Apagado flag, the user, a timestamp and its attachments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Setores.Tipos;

namespace Contexto.Setores.Entidades
{
    public class ContestacaoJustificativa
    {
        public int Codigo { get; set; }
        public int CodigoSetor { get; set; }
        public DateTime DataColeta { get; set; }
        public int Latitude { get; set; }
        public int Longitude { get; set; }
        public string Endereco { get; set; }
        public int CodigoJustificativa { get; set; }
        public string Observacao { get; set; }
        public TiposLogicos Apagado { get; set; }
        public int CodigoUsuario { get; set; }
        public DateTime DataHora { get; set; }
        public virtual ICollection<ContestacaoJustificativaAnexo> Anexos { get; set; }


        /// <summary>
        /// Not persisted: a value set here exists only on the in-memory instance and is null again
        /// after the entity is loaded from the database.
        /// </summary>
        [NotMapped]
        public int? CodigoPacman { get; set; }
    }
}
