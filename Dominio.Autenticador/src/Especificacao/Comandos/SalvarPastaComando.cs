using InfraEstrutura.Geral;
using Dominio.Autenticador.ObjetoValor;

namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class SalvarPastaComando : Comando
    {
        /// <summary>
        /// Wraps the folder value object, keeping the reference as passed.
        /// </summary>
        public SalvarPastaComando(PastaAutenticadorOV pastaAutenticador)
        {
            PastaAutenticador = pastaAutenticador;
        }

        public PastaAutenticadorOV PastaAutenticador { get; set; }
    }
}
