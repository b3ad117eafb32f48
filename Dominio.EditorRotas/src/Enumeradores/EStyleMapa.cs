/*
 * Map styles are numbered from 1, so the default value 0 has no name.
 */
namespace Dominio.EditorRotas.Enumeradores
{
    public enum EStyleMapa
    {
        StantardAll = 1,
        StantardPoiTransitOff = 2,
        Silver = 3,
        SilverPoiTransitOff = 4
    }
}
