/*
 * Flat serializable row with a code, a description, two more text fields and a modification
 * timestamp, each marked as a data member.
 */
using System;
using System.Runtime.Serialization;

namespace Dominio.EditorRD.ObjetoValor
{
    [DataContract]
    public class ModeloRDItemGrid
    {
        [DataMember]
        public int Codigo { get; set; }

        [DataMember]
        public string Descricao { get; set; }

        [DataMember]
        public string Operacao { get; set; }

        [DataMember]
        public string Macro { get; set; }

        [DataMember]
        public DateTime DataModificacao { get; set; }
    }
}
