using InfraEstrutura.Geral;
using Dominio.Autenticador.ObjetoValor;

namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class SalvarUsuarioComando : Comando
    {
        /// <summary>
        /// Wraps the user value object; no copy is made here.
        /// </summary>
        public SalvarUsuarioComando(UsuarioAutenticadorOV usuario)
        {
            Usuario = usuario;
        }

        public UsuarioAutenticadorOV Usuario { get; set; }
    }
}
