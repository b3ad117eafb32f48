/*
 * Distinguishes the two chat user kinds; numbering starts at 1, not 0.
 */
namespace Contexto.ChatWeb.Tipos
{
    public enum TipoUsuario
    {
        CCO = 1,
        Motorista = 2
    }
}
