/*
 * Carries two integer marker settings read per user and company.
 */
namespace Dominio.SetoresShape.ObjetoValor
{
    public class ConfiguracaoMarker
    {
        public int Agrupamento { get; set; }
        public int Deslize { get; set; }
    }
}
