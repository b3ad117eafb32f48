/*
 * Describes a vehicle's wheelchair flag as both a bool and a base string, with an optional type
 * code.
 */
namespace Dominio.Terminais.ObjetoValor
{
    public class VeiculoCadeirante
    {
        public int CodigoVeiculo { get; set; }
        public bool Cadeirante { get; set; }
        public string CadeiranteBase { get; set; }
        public string IdentificadorVeiculo { get; set; }
        public int? VeiculoTipo { get; set; }
    }
}
