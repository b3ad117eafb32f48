/*
 * Carries only the code of the user to block; nothing is validated here.
 */
using InfraEstrutura.Geral;
namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class BloquearUsuarioComando : Comando
    {
        public BloquearUsuarioComando(int codigoUsuario)
        {
            CodigoUsuario = codigoUsuario;
        }

        public int CodigoUsuario { get; set; }
    }
}
