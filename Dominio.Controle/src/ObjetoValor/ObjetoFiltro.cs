/*
 * A user's list filter: page size, sort type, filter items and a local code.
 */
namespace Dominio.Controle.ObjetoValor
{
    using System.Collections.Generic;

    public class ObjetoFiltro
    {
        public int Take { get; set; }
        public string TypeOrder { get; set; }
        public IEnumerable<ItemFiltro> ItensFiltro { get; set; }
        public string codigoLocal { get; set; }
    }
}
