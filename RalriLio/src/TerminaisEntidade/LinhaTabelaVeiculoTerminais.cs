using System;

namespace RalriLio.TerminaisEntidade
{
    /// <summary>
    /// Veículo vinculado à FCV, como o sinótico de terminais o mostra.
    /// </summary>
    [Serializable]
    public class LinhaTabelaVeiculoTerminais
    {
        public int CodigoVeiculo { get; set; }
        public string IdentificadorVeiculo { get; set; }
    }
}
