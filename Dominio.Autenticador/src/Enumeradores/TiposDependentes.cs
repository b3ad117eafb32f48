/*
 * Three dependent kinds numbered from one: Veiculos is 2, Dispositivos 3.
 */
namespace Dominio.Autenticador.Enumeradores
{
    public enum TiposDependentes
    {
        Tabela=1,
        Veiculos,
        Dispositivos
    }
}
