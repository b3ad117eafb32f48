/*
 * Holds the line code passed to the data-layer ExcluirLinha method.
 */
namespace Dominio.EditorLinhas.Comandos
{
    public class ExcluirLinhaComando
    {
        public int CodigoLinha { get; set; }
    }
}
