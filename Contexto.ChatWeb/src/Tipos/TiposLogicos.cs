/*
 * Boolean expressed as an enum, with False as 0 and True as 1.
 */
namespace Contexto.ChatWeb.Tipos
{
    public enum TiposLogicos
    {
        False = 0,

        True = 1
    }
}
