/*
 * Wraps the line value object passed to the data-layer SalvarLinha method.
 */
using Dominio.EditorLinhas.ObjetoValor;

namespace Dominio.EditorLinhas.Comandos
{
    public class SalvarLinhaComando
    {
        public LinhaOV Linha { get; set; }
    }
}
