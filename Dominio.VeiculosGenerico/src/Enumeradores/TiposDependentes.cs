/*
 * Numbered from 1, so a default value of 0 matches no member.
 */
namespace Dominio.VeiculosGenerico.Enumeradores
{
    public enum TiposDependentes
    {
        Tabela = 1,
        Veiculos = 2,
        Dispositivos = 3
    }
}
