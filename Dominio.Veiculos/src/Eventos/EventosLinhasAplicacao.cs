using Dominio.Operacao.ObjetoValor;
using Dominio.Veiculos.Contratos.Aplicacao;
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Dominio.Veiculos.Eventos
{
    /// <summary>
    /// Evento de status especifico para a unidada local da sincronização
    /// eventos de status no servidor local
    /// </summary>
    public class EventosLinhasAplicacao : IDisposable
    {
        /// <summary>
        ///  Carregar do banco do Aplicação apenas as linhas atualmente em operação
        ///  Evento sendo re-executado a cada 2 minutos
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="consulta"></param>
        private void RecarregaLinhas(Action<LinhaTabelaAtualInfo> handler, IVeiculosConsultaServico consulta)
        {
            // Runs for the life of the process on the task started by the constructor; the loop
            // has no exit condition or cancellation.
            while (true)
            {
                // The try sits inside the loop, so a failed cycle is only logged and the next one
                // still runs two minutes later.
                try
                {
                    // Carrega do banco do aplicacao as linhas atualmente em operação
                    List<LinhaTabelaAtualInfo> listaMotoristas = consulta.CarregarLinhasOperacoesTempoRealSinoticoVeiculos()
                       .ToList();

                    // busca os veiculos buscando apenas da grid de veiculos processamento periódico
                    // Filtrando apenas os veiculos que estão com número de serie informados
                    var ListaVeiculos = consulta.CarregarVeiculosPeriodicosGrid()
                            .Where(x => string.IsNullOrEmpty(x.NumeroSerie) == false);

                    // Filtrando apenas veiculos que não estão relacionados atualmente a linha operação
                    // Assim ficando veiculos que estão em linhas DESLOCAMENTO
                    var veiculosDESLOCAMENTO = ListaVeiculos
                        .Where(a => !listaMotoristas.Any(a1 => a1.CodigoVeiculo == a.CodigoVeiculo));

                    // Percorrendo veiculos em desloamento para preencher os dados da operação
                    foreach (var itemVeiculo in veiculosDESLOCAMENTO.ToList())
                    {
                        // A vehicle with a serial number but no current line is sent with line
                        // codes, names and alarm counts cleared and the operation marked
                        // DESLOCAMENTO. Its own InfoOperacao is changed in place, with the vehicle
                        // code copied into it.
                        itemVeiculo.InfoOperacao.CodigoLinha = 0;
                        itemVeiculo.InfoOperacao.CodigoLinhaTabela = 0;
                        itemVeiculo.InfoOperacao.CodigoVeiculo = itemVeiculo.CodigoVeiculo;
                        itemVeiculo.InfoOperacao.IdentificadorLinha = "";
                        itemVeiculo.InfoOperacao.DescricaoLinha = "";
                        itemVeiculo.InfoOperacao.QtdAlarmesInvalidos = 0;
                        itemVeiculo.InfoOperacao.QtdAlarmesPendentes = 0;
                        itemVeiculo.InfoOperacao.QtdAlarmesValidos = 0;
                        itemVeiculo.InfoOperacao.DescricaoOperacao = "DESLOCAMENTO";
                        // In every cycle the vehicles in transit reach the handler before the
                        // lines in operation.
                        handler(itemVeiculo.InfoOperacao);
                    }

                    // Percorrendo lista com informações da operção para enviar evento de atualização
                    // dos veiculos em operação, (Porem sem completar os dados do motorista, telemetria)
                    foreach (var lm in listaMotoristas)
                        handler(lm);
                }
                catch (Exception ex)
                {
                    // A failure from the queries or the handler ends the rest of this cycle;
                    // vehicles already sent stay sent.
                    Logger.Error(ex);
                }
                // Evento vai ser reexecutado a cada 2 minutos
                Thread.Sleep(TimeSpan.FromMinutes(2D));
            }
        }


        /// <summary>
        /// Construtor de evento post
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="consulta"></param>
        public EventosLinhasAplicacao(Action<LinhaTabelaAtualInfo> handler, IVeiculosConsultaServico consulta)
            => Task.Run(() => RecarregaLinhas(handler, consulta));

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
            }
        }

        ~EventosLinhasAplicacao()
        {
            Dispose(false);
        }
    }
}
