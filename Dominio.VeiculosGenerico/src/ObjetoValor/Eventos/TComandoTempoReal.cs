/*
 * Pairs a vehicle code with an on/off Status for a real-time command.
 */
namespace Dominio.VeiculosGenerico.ObjetoValor.Eventos
{
    public class TComandoTempoReal
    {
        public int CodigoVeiculo { get; set; }
        public bool Status { get; set; }
    }
}
