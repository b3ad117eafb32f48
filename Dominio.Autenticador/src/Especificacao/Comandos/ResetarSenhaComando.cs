/*
 * Carries a user code and a password; the parameterless constructor lets both be filled in through
 * the setters.
 */
using InfraEstrutura.Geral;
namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class ResetarSenhaComando : Comando
    {
        public ResetarSenhaComando()
        {
        }

        public ResetarSenhaComando(int codigoUsuario, string senha)
        {
            CodigoUsuario = codigoUsuario;
            Senha = senha;
        }

        public int CodigoUsuario { get; set; }
        public string Senha { get; set; }
    }
}
