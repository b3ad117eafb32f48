/*
 * Links an occurrence to a segment through CodigoTrecho, with an optional justification code, its
 * description text and a note. Navigations reach both the occurrence and the route segment.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Setores.Entidades
{
    public class OcorrenciaPacman
    {
        public OcorrenciaPacman()
        {
        }

        public int Codigo { get; set; }

        public int CodigoOcorrencia { get; set; }

        public int? CodigoJustificativaTabVertical { get; set; }

        public string Observacao { get; set; }

        public string DescricaoJustificativa { get; set; }

        public virtual Ocorrencia Ocorrencia { get; set; }
        
        public int CodigoTrecho { get; set; }
        public virtual SetorRotaPacman SetorRotaPacman { get; set; }
    }
}
