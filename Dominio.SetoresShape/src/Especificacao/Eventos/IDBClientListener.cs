using System.Collections.Generic;
using Dominio.SetoresShape.ObjetoValor;
using Dominio.SetoresShape.ObjetoValor.Eventos;

namespace Dominio.SetoresShape.Especificacao.Eventos
{
    /// <summary>
    /// Receives pushed vehicle updates; each method covers one kind of event.
    /// </summary>
    public interface IDBClientListener
    {
        /// <summary>
        /// Quando realizar alguma atualização em algum veiculo com seu ultimo date acima do date do todos
        /// </summary>
        /// <param name="periodicos">Lista com os veiculos que foram atualizados</param>
        void AoAtualizarPeriodicos(IList<TPontoPeriodico> periodicos);

        /// <summary>
        /// Quando for atualizado algum status dos veiculos
        /// </summary>
        /// <param name="status">Lista com os status dos veiculos que foram atualizados</param>
        void AoAtualizarStatus(IList<TStatusVeiculo> status);

        /// <summary>
        /// Quando for atualzado algum status de comanndo de Tempo real do veiculo
        /// </summary>
        void AoAtualizarStatusComandosTempoReal(TStatusComandoTempoReal statusComandosTempoReal);

        /// <summary>
        /// Quando um veiculo ficar parado mais do que os parametros de hora particular
        /// </summary>
        /// <param name="veiculos">Lista de veiculos com tempo de parada aumentado</param>
        void AoAtualizarVeiculosParados(IList<VeiculoItemGrid> veiculos);
    }
}
