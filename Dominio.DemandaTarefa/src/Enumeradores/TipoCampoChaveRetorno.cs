/*
 * Two markers, Retorno = 1 and Chave = 2; the default value 0 matches neither of them.
 */
namespace Dominio.DemandaTarefa.Enumeradores
{
    public enum TipoCampoChaveRetorno
    {
        Chave = 2,

        Retorno = 1
    }
}
