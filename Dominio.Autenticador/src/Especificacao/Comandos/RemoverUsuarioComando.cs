/*
 * Carries only the code of the user to remove; there is no parameterless constructor.
 */
using InfraEstrutura.Geral;
using Dominio.Autenticador.ObjetoValor;
using Dominio.Autenticador.Enumeradores;

namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class RemoverUsuarioComando : Comando
    {
        public RemoverUsuarioComando(int codigoUsuario)
        {
            CodigoUsuario = codigoUsuario;
        }
        public int CodigoUsuario { get; set; }
    }
}
