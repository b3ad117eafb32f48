/*
 * Code and description pair, exposed for serialization through data-contract attributes.
 */
using System.Runtime.Serialization;

namespace Dominio.EditorRD.ObjetoValor
{
    [DataContract]
    public class ItemCheckbox
    {
        [DataMember]
        public int Codigo { get; set; }
        [DataMember]
        public string Descricao { get; set; }
    }
}
