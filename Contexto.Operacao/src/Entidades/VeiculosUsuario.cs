using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class VeiculosUsuario
    {
        /// <summary>
        /// No Codigo field: a row is identified only by its user, vehicle and operation values.
        /// </summary>
        public int CodigoUsuario { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoOperacao { get; set; }
        public string IdentificadorVeiculo { get; set; }

        public virtual Veiculo Veiculo { get; set; }
    }
}
