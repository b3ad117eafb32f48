using System;

namespace Contexto.Motoristas.Entidades
{
    [Serializable]
    public class Veiculo
    {
        /// <summary>
        /// Generated by the database per VeiculoMap; leave it unset on insert.
        /// </summary>
        public int Codigo { get; set; }

        public string Identificador { get; set; }
    }
}
