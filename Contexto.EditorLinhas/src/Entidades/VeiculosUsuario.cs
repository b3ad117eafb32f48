using System;

namespace Contexto.EditorLinhas.Entidades
{
    [Serializable]
    public class VeiculosUsuario
    {
        /// <summary>
        /// There is no Codigo, so the row is identified only by its codes.
        /// </summary>
        public int CodigoVeiculo { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoOperacao { get; set; }
        public string IdentificadorVeiculo { get; set; }
        public virtual Veiculo Veiculo { get; set; }
    }
}
