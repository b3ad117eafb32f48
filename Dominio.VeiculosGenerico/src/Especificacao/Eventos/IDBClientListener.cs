/*
 * Callback contract. The implementer receives lists of periodic points, new alarms, vehicle
 * statuses and handled alarms. It receives single items for popup removal, real-time command
 * status and maintenance notices.
 */
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.ObjetoValor;
using Dominio.VeiculosGenerico.ObjetoValor.Eventos;
using System.Collections.Generic;

namespace Dominio.VeiculosGenerico.Especificacao.Eventos
{
    public interface IDBClientListener
    {
        void AoAtualizarPeriodicos(IList<TPontoPeriodico> periodicos);

        void AoAtualizarAlarmes(IList<TNovoAlarme> alarmes);

        void AoAtualizarStatus(IList<TStatusVeiculo> status);

        void AoTratarAlarme(IList<VeiculoAlarme> alarmes);

        void AoRemoverPopup(PopUpVeiculo popup);

        void AoAtualizarStatusComandosTempoReal(TStatusComandoTempoReal statusComandosTempoReal);

        void AoReceberNotificacaoManutencao(VeiculoEventoManutencao veiculo);
    }
}
