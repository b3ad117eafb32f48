using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Leitura de hodômetro e pulsos acumulados do veículo (VEICULOS_HODOMETROS).
    /// </summary>
    [Serializable]
    public class VeiculoHodometro
    {
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }
        public DateTime? DataHora { get; set; }
        public decimal? Hodometro { get; set; }
        public int? PulsosAcumulados { get; set; }
    }
}
