/*
 * Event kinds are numbered 1 to 5, so the default value 0 names none of them.
 */
namespace Dominio.EditorRotas.Enumeradores
{
    public enum ETipoEvento
    {
        ExecutarGeocode = 1,
        ExecutadoGeocode = 2,
        ImportadoShapeFile = 3,
        ErroImportacaoShapeFile = 4,
        RotaAtivada = 5
    }
}
