/*
 * Holds a code, a user name, the current password, a new password and a copy of it, with no
 * checks.
 */
namespace Dominio.Autenticador.ObjetoValor
{
    public class UsuarioSenha
    {
        public int Codigo { get; set; }
        public string NomeUsuario { get; set; }
        public string SenhaAtual { get; set; }
        public string NovaSenha { get; set; }
        public string CopiaNovaSenha { get; set; }
    }
}
