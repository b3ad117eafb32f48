/*
 * Carries a user code with the current and new passwords as plain text; the handler hashes both
 * before comparing and storing.
 */
using InfraEstrutura.Geral;
namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class AlterarSenhaComando : Comando
    {
        public AlterarSenhaComando(int codigoUsuario, string senhaAtual, string novaSenha)
        {
            CodigoUsuario = codigoUsuario;
            NovaSenha = novaSenha;
            SenhaAtual = senhaAtual;
        }

        public int CodigoUsuario { get; set; }
        public string NovaSenha { get; set; }
        public string SenhaAtual { get; set; }
    }
}
