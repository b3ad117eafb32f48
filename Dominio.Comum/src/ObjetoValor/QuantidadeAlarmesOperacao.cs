/*
 * Data holder pairing a vehicle code with its old and new status strings.
 */
namespace Dominio.Comum.ObjetoValor
{
    public class QuantidadeAlarmesOperacao
    {
        public int CodigoVeiculo { get; set; }
        public string StatusAntigo { get; set; }
        public string StatusNovo { get; set; }
    }
}
