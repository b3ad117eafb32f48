/*
 * Ties a vehicle to a user and an operation by their codes. The virtual Veiculo property lets
 * Entity Framework proxies load the linked vehicle.
 */
using System;

namespace Contexto.Comum.Entidades
{
    [Serializable]
    public class VeiculosUsuario
    {
        public int CodigoVeiculo { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoOperacao { get; set; }
        public string IdentificadorVeiculo { get; set; }

        #region Propriedades de navegação

        public virtual Veiculo Veiculo { get; set; }

        #endregion
    }
}
