/*
 * Four delay categories with implicit values zero to three, Min first.
 */
namespace Dominio.Setores.Enumeradores
{
    public enum TipoAtraso
    {
        Min,
        Max,
        Atrasado,
        NoPrazo
    }
}
