/*
 * Serializable tree node: each instance carries a code, description, position and two lists of
 * RDApontamento options, and nests further instances in ListaAptosFilhos, so serialization
 * recurses through every level of the tree.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dominio.EditorRD.ObjetoValor
{
    [DataContract]
    public class ModeloRDAptoEdicao
    {
        [DataMember]
        public string Descricao { get; set; }
        [DataMember]
        public int Codigo { get; set; }
        [DataMember]
        public string Posicao { get; set; }
        [DataMember]
        public bool? ValorValido { get; set; }
        [DataMember]
        public bool Pai { get; set; }
        [DataMember]
        public string PosicaoValorValidoSelecionado { get; set; }
        [DataMember]
        public List<RDApontamento> OpcoesApontamentos { get; set; }
        [DataMember]
        public List<RDApontamento> OpcoesApontamentosFilhos { get; set; }
        [DataMember]
        public List<ModeloRDAptoEdicao> ListaAptosFilhos { get; set; }
    }
}
