/*
 * Wraps a ready-built UsuarioAutenticadorLog entity so it can be dispatched as a command.
 */
using Contexto.Comum.Entidades;
using InfraEstrutura.Geral;
namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class GravarUsuarioLogComando : Comando{

        public GravarUsuarioLogComando(UsuarioAutenticadorLog log)
        {
            Log = log;
        }

        public UsuarioAutenticadorLog Log { get; set; }
    }
}
