/*
 * Links a vertical-table group to a Forma through CodigoForma and CodigoGrupo, with a string flag.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.CadastroFormas.Entidades
{
    public class TabelaVerticalRepositorioForma
    {
        public int Codigo { get; set; }

        public int CodigoForma { get; set; }

        public int CodigoGrupo { get; set; }

        public string Apagado { get; set; }                

        public virtual Forma Forma { get; set; }
    }
}
