/*
 * Turns each message on the line-events queue into handler calls. Whatever the message holds, the
 * subscriber reloads the pending line-event codes from the query service. For each code it invokes
 * the supplied handler and then clears that code through RemoverFcvsControle. Disposing the object
 * disposes the subscription channel.
 */
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura.ActiveMQ;
using System;
using System.Linq;
using Dominio.Operacao.Contratos.Aplicacao;
using Aplicacao.Geral.Componente.Utils;
using Dominio.Operacao.ObjetoValor.Eventos;
using System.Collections.Generic;

namespace Dominio.Operacao.Eventos
{
    public class LinhasEventosAplicacao : IDisposable
    {
        private readonly RabbitMQ.Client.IModel subTempoRealLinha;
        private readonly object obj = new object();

        public LinhasEventosAplicacao(Action<int> handler, Dalnolia.Infra.RabbitMQ.interfaces.IConnectionRabbitMQ connectionRabbitMQ, IOperacaoConsultaServico servico)
        {
            this.subTempoRealLinha = connectionRabbitMQ.Subscribe(TipoMQ.Web_AtualizarEventos_Linha.Descricao(), message =>
            {
                // The lock stops overlapping deliveries on this instance from reading and clearing
                // the same pending codes at the same time.
                lock (obj)
                {
                    List<int> eventosLinha = servico.CarregarEventoLinhaConsulta();

                    if (eventosLinha != null && eventosLinha.Any())
                    {
                        foreach (int fcv in eventosLinha)
                        {
                            handler.Invoke(fcv);

                            // Clearing comes after the handler, so a code whose handler throws is
                            // not removed, and the rest of the batch is skipped.
                            servico.RemoverFcvsControle(fcv);
                        }
                    }
                }
            });
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The finalizer path passes false and leaves the channel untouched.
            if (disposing) this.subTempoRealLinha.Dispose();
        }

        ~LinhasEventosAplicacao()
        {
            Dispose(false);
        }
    }
}
