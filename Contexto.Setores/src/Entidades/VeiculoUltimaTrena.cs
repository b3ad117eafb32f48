using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Último valor de trena enviado por um veículo (VEICULOS_ULTIMA_TRENA).
    /// </summary>
    [Serializable]
    public class VeiculoUltimaTrena
    {
        public int CodigoVeiculo { get; set; }
        public int CodigoDispositivo { get; set; }
        public DateTime? DataHora { get; set; }
        public DateTime? DataHoraGMT { get; set; }
        public int Valor { get; set; }
    }
}
