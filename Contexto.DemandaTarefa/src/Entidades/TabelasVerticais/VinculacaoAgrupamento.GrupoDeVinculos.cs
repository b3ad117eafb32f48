/*
 * Holds a group of VinculacaoRegistro links for the table link in CodigoVinculacaoTabela, with a
 * string Apagado flag.
 */
using System.Collections.Generic;

namespace Contexto.DemandaTarefa.Entidades.TabelasVerticais
{
    public class VinculacaoAgrupamento
    {
        public int Codigo { get; set; }

        public int CodigoVinculacaoTabela { get; set; }

        public string Apagado { get; set; }

        public virtual ICollection<VinculacaoRegistro> VinculacaoRegistro { get; set; }
    }
}
