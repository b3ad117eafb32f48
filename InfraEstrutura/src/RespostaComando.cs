/*
 * Carries a command's outcome: a success flag, an error or success text, and an optional result
 * object.
 */
namespace InfraEstrutura
{
	public class RespostaComando
	{
        public bool Sucesso { get; set; }

        public string MensagemErro { get; set; }

        public string MensagemSucesso { get; set; }

        public object Objeto { get; set; }
	}
}
