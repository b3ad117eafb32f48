/*
 * Records one history entry of a contest, with free text, operator and responsible names as plain
 * strings, an optional justification code, and child segment notes and attachments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Setores.Entidades
{
    public class ContestacaoHistorico
    {
        public int Codigo { get; set; }
        public string Observacao { get; set; }
        public DateTime DataCadastro { get; set; }
        public int CodigoContestacao { get; set; }
        public string Operador { get; set; }
        public string Responsavel { get; set; }
        public int CodigoUsuario { get; set; }
        public int? Justificativa { get; set; }
        
        public virtual Contestacao Contestacao { get; set; }
        public virtual ICollection<ContestacaoHistoricoTrecho> ContestacaoHistoricoTrecho { get; set; }
        public virtual Usuario Usuario { get; set; }
        public virtual ICollection<ContestacaoHistoricoAnexo> ContestacaoHistoricoAnexo { get; set; }

        /// <summary>
        /// Not stored; it is rebuilt from DataCadastro on every read. In a custom .NET format the
        /// slash and colon are replaced by the current culture's date and time separators, so the
        /// output can differ between cultures.
        /// </summary>
        [NotMapped]
        public string DataCadastroDisplay { get { return DataCadastro.ToString("dd/MM/yyyy HH:mm:ss"); } }
    }
}
