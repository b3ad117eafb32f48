/*
 * Associates a user code with a vehicle code, an operation code and a vehicle identifier, with
 * navigation to the Veiculo entity.
 */
using System;

namespace Contexto.CadastroFormas.Entidades
{
    [Serializable]
    public class VeiculosUsuario
    {
        public int CodigoVeiculo { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoOperacao { get; set; }
        public string IdentificadorVeiculo { get; set; }
        public virtual Veiculo Veiculo { get; set; }
    }
}
