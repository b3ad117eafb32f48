/*
 * Callbacks a listener receives once it has been registered with RegistrarListener. They cover
 * connecting, disconnecting and losing a session, informational and chat messages, new and updated
 * alarms, status and periodic updates, vehicle, driver and line changes, operation changes,
 * pending and reprocessed alarms, per-operation alarm counts and maintenance notices.
 */
using Dominio.Comum.ObjetoValor;
using Dominio.Operacao.ObjetoValor;
using System.Collections.Generic;

namespace Dominio.Veiculos.Contratos
{
    public interface IBridgeDBClientListener
    {
        void AoConectar();

        void AoDesconectar();

        void AoAtualizarStatus(ObjetoValor.StatusAtualizacao st);

        void AoReceberAlarme(ObjetoValor.AlarmeVeiculoAtualizacao al);

        void AoAtualizarAlarme(ObjetoValor.AlarmeVeiculoAtualizacao al);

        void AoAtualizarPeriodico(ObjetoValor.PeriodicoAtualizacao pe);

        void AoPerderSessao(string mensagem);

        void AoReceberInformativo(string mensagem);

        void AoAtualizarVeiculo(LinhaTabelaAtualInfo atualizacao);

        void AoAtualizarMotorista(ObjetoValor.VeiculoItemGrid itemGrid);

        /// <summary>
        /// trocouOperacao tells the listener whether the line change also moved the vehicle to
        /// another operation.
        /// </summary>
        void AoAtualizarLinha(ObjetoValor.VeiculoItemGrid itemGrid, bool trocouOperacao);

        /// <summary>
        /// Added vehicles arrive as full LinhaTabelaAtualInfo objects, but removed ones arrive only
        /// as strings.
        /// </summary>
        void AoReceberVeiculos(List<LinhaTabelaAtualInfo> novos);

        void AoRemoverVeiculos(List<string> veiculos);

        void AoAdicionarMensagemChatOperacao(string mensagem);

        void AoAtualizacaoAlarme(ObjetoValor.AlarmesPendentes mensagem, int codigoEmpresa);

        void AoAtualizacaoOperacoes(List<ObjetoValor.NovaOperacaoVeiculo> list);

        void AoRecarregarOperacoesVeiculos();

        void AoReceberAlarmesPendentes(IList<ObjetoValor.NovoAlarme> alarmes);

        void AoReceberReprocessamentoAlarmes(IList<int> veiculos);

        void AoReceberQuantidadeAlarmesOperacao(QuantidadeAlarmesOperacao quantidadeAlarmesOperacao);

        void AoReceberNotificacaoManutencao(ObjetoValor.VeiculoEventoManutencao veiculo);
    }
}
