/*
 * Numbers the event kinds from 1 upward, so no kind takes the enum default of 0.
 */
namespace Dominio.DemandaTarefa.ObjetoValor.Eventos
{
    public enum TiposEventos
    {
        AtualizarGaleria = 1,

        AtualizarDemanda = 2,

        NovaDemanda = 3,

        AtualizarTarefa = 4,

        ApontamentoTarefa = 5,

        NovaTarefa = 6,

        ExcluirDemanda = 7,

        ExcluirTarefa = 8,
    }
}
