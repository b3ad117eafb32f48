/*
 * Two-valued logical flag whose Nao and Sim names reuse False's and True's values.
 */
namespace Contexto.Controle.Enum
{
    public enum TiposLogicos
    {
        False = 0,
        True = 1,
        Nao = False,
        Sim = True,
    }
}
