using System;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Latest driver badge read on a vehicle today, with the driver's name once it is looked up.
    /// </summary>
    [Serializable]
    public class EstatisticosAvlsSessoes
    {
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Motorista { get; set; }
        public string NomeMotorista { get; set; }
        public DateTime? DataHoraInsercao { get; set; }
    }
}
