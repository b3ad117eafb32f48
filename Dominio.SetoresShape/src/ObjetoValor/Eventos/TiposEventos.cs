/*
 * Event kinds numbered from 1, with names matching IDBClientListener's four callbacks.
 */
namespace Dominio.SetoresShape.ObjetoValor.Eventos
{
    public enum TiposEventos
    {
        AtualizacaoPeriodicos=1,
        AtualizacaoStatus, 
        StatusTempoReal, 
        VeiculosParados,
    }
}
