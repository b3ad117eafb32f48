/*
 * Maps a logical false and true to the integer codes 0 and 1.
 */
namespace Contexto.EditorRotas.Tipos
{
    public enum TiposLogicos
    {
        False = 0,
        True = 1
    }
}
