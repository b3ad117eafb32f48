/*
 * Holds the line code that the data-layer AtivarLinha method receives.
 */
namespace Dominio.EditorLinhas.Comandos
{
    public class AtivarLinhaComando
    {
        public int CodigoLinha { get; set; }
    }
}
