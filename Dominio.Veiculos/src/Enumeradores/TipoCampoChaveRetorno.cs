/*
 * Two field kinds numbered from 1, so the default 0 names no member.
 */
namespace Dominio.Veiculos.Enumeradores
{
    public enum TipoCampoChaveRetorno
    {
        Retorno = 1,

        Chave = 2
    }
}
