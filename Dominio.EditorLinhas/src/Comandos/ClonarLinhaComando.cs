/*
 * Groups the line code, company code and origin-clone flag that data-layer ClonarLinha receives.
 */
namespace Dominio.EditorLinhas.Comandos
{
    public class ClonarLinhaComando
    {
        public int CodigoLinha { get; set; }
        public int CodigoEmpresa { get; set; }
        public bool IsCloneOrigem { get; set; }
    }
}
