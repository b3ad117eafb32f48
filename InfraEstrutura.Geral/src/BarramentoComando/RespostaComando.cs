/*
 * Holds the result of a command: a success flag, an error or success message, and an untyped
 * payload object.
 */
namespace InfraEstrutura.Geral.BarramentoComando
{
    public class RespostaComando 
    {
        public bool Sucesso { get; set; }
        public string MensagemErro { get; set; }
        public string MensagemSucesso { get; set; }
        public object Objeto { get; set; }
    }
}
