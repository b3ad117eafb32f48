/*
 * Vehicle type codes without explicit values, so numbering follows declaration order from 0.
 */
namespace Dominio.SetoresShape.Enumeradores
{
    public enum TiposVeiculos
    {
        CT,
        RTG,
        PT,
        GM,
        ON,
        RS,
        EV,
        M,
        OP,
        TR
    }
}
