/*
 * Kinds of dependents, numbered explicitly from 1 to 3.
 */
namespace Dominio.SetoresShape.Enumeradores
{
    public enum TiposDependentes
    {
        Tabela=1,
        Veiculos=2,
        Dispositivos=3,
    }
}
