/*
 * Key and return field kinds, explicitly numbered 2 and 1.
 */
namespace Dominio.Motoristas.Enumeradores
{
    public enum TipoCampoChaveRetorno
    {
        Chave = 2,
        Retorno = 1
    }
}
