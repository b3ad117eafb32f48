/*
 * List item with a string Id and a list of string values.
 */
using System.Collections.Generic;

namespace Dominio.Comum.ObjetoValor
{
    public class ItemLista
    {
        public string Id { get; set; }
        public List<string> Valores { get; set; }
    }
}
