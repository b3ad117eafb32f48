/*
 * Dependent kinds Tabela, Veiculos and Dispositivos, numbered 1 through 3.
 */
namespace Dominio.Motoristas.Enumeradores
{
    public enum TiposDependentes
    {
        Tabela = 1,
        Veiculos = 2,
        Dispositivos = 3,
    }
}
