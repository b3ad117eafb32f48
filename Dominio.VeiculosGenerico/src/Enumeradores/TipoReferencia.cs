/*
 * Cliente is 0, so an unset TipoReferencia field reads as Cliente.
 */
namespace Dominio.VeiculosGenerico.Enumeradores
{
    public enum TipoReferencia
    {
        Cliente = 0,
        Referencia = 1
    }
}
