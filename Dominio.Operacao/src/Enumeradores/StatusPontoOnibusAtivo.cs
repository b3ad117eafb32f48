/*
 * Bus stop states numbered from 1; default 0 matches no member.
 */
namespace Dominio.Operacao.Enumeradores
{
    public enum StatusPontoOnibusAtivo
    {
        NaoRealizado = 1,

        Realizado = 2,

        Suprimido = 3
    }
}
