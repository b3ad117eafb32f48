/*
 * Serializable row with three text fields and a vehicle code, each marked as a data member.
 */
using System.Runtime.Serialization;

namespace Dominio.EditorRD.ObjetoValor
{
    [DataContract]
    public class MotoristaItemGrid
    {
        [DataMember]
        public string Nome { get; set; }
        [DataMember]
        public string Matricula { get; set; }
        [DataMember]
        public string Controle { get; set; }
        [DataMember]
        public int CodigoVeiculo { get; set; }
    }
}
