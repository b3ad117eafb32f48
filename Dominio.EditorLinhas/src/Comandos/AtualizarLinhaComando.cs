/*
 * Carries a line value object and a user code into the data-layer AtualizarLinha call.
 */
using Dominio.EditorLinhas.ObjetoValor;

namespace Dominio.EditorLinhas.Comandos
{
    public class AtualizarLinhaComando
    {
        public LinhaOV Linha { get; set; }

        public int CodigoUsuario { get; set; }
    }
}
