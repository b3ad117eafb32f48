/*
 * Pairs a serializable list with a count; nothing here ties Quantidade to Grid's length.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dominio.EditorRD.ObjetoValor
{
    [DataContract]
    public class ItemGridCount<T>
    {
        [DataMember]
        public List<T> Grid { get; set; }
        [DataMember]
        public int Quantidade { get; set; }

    }
}
