/*
 * Alarm handling states, with explicit values: Pendente 0, Tratado 1.
 */
namespace Area.Operacao.Helpers.Enumeradores
{
    public enum StatusTratamentoAlarme
    {
        Pendente = 0,
        Tratado = 1
    }
}
