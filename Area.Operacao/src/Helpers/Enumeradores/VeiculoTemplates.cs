/*
 * Vehicle template kinds exposed as a serializable data contract.
 */
using System.Runtime.Serialization;

namespace Area.Operacao.Helpers.Enumeradores
{
    [DataContract]
    public enum VeiculoTemplates
    {
        /// <summary>
        /// Values run from zero in declaration order, so reordering changes them.
        /// </summary>
        [EnumMember] VeiculoAtualizado,
        [EnumMember] VeiculoCumprido,
        [EnumMember] VeiculoTempoDecorrido,
        [EnumMember] VeiculoAtualizadoMin,       
        [EnumMember] VeiculoMobile,
        [EnumMember] VeiculoTempoDecorridoNovo
    }
}
