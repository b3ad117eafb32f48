/*
 * Pairs a reference shape type code with its icon bytes.
 */
namespace Dominio.Setores.ObjetoValor
{
    public class TipoReferenciaForma
    {
        public int Codigo { get; set; }
        public byte[] Icone { get; set; }
    }
}
