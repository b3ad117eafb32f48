/*
 * Base query result with a success flag and message. The parameterless constructor leaves Sucesso
 * false and Mensagem null.
 */
namespace InfraEstrutura 
{
	public class RespostaConsulta
	{

		public RespostaConsulta()
		{
		}

		public bool Sucesso { get; set; }
		public string Mensagem { get; set; }

        public RespostaConsulta(bool success)
        {
            Sucesso = success;
        }

        public RespostaConsulta(bool success, string message)
        {
            Sucesso = success;
            Mensagem = message;
        }

    }
}
