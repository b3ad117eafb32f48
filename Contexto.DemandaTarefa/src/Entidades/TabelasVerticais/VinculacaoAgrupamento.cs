/*
 * Parent side of a one-to-many relation. VinculacaoRegistro holds every VinculacaoRegistro row
 * whose CodigoVinculacaoAgrupamento equals this Codigo, as VinculacaoRegistroMap sets up.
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
