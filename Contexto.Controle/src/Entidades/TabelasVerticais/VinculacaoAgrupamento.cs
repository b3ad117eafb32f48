/*
 * Groups the record links under one table link; VinculacaoRegistro is the inverse side of the
 * required relation declared in VinculacaoRegistroMap.
 */
using System.Collections.Generic;

namespace Contexto.Controle.Entidades.TabelasVerticais
{
    public class VinculacaoAgrupamento
    {
        public int Codigo { get; set; }
        public int CodigoVinculacaoTabela { get; set; }
        public string Apagado { get; set; }
        public virtual ICollection<VinculacaoRegistro> VinculacaoRegistro { get; set; }
    }
}
