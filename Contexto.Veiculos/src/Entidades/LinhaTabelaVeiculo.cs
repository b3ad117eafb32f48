using System;

namespace Contexto.Veiculos.Entidades
{
    [Serializable]
    public partial class LinhaTabelaVeiculo
    {
        public int Codigo { get; set; }
        public int CodigoLinhaTabela { get; set; }
        public int CodigoVeiculo { get; set; }
        /// <summary>
        /// Both bounds are nullable, so code reading the assignment period must handle a missing
        /// start or end.
        /// </summary>
        public DateTime? DataHoraInicio { get; set; }
        public DateTime? DataHoraFim { get; set; }
        public string IdentificadorVeiculo { get; set; }

        public virtual LinhaTabela LinhaTabela { get; set; }
        public virtual Veiculo Veiculo { get; set; }
    }
}
