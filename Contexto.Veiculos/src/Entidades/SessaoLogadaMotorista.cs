using System;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// A driver logged in on a vehicle; CodigoMotorista is empty after a logout.
    /// </summary>
    [Serializable]
    public class SessaoLogadaMotorista
    {
        public int CodigoVeiculo { get; set; }
        public string CodigoMotorista { get; set; }
        public string Matricula { get; set; }
        public string NomeMotorista { get; set; }
    }
}
