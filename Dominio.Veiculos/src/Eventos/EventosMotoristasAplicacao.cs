/*
 * Pushes logged-in driver sessions to a caller-supplied handler as MotoristaEvento objects, from
 * two sources. One source is a timed reload that reschedules itself every five minutes. The other
 * is a RabbitMQ subscription that reloads on each message. The constructor runs the first reload
 * before subscribing. Both paths read the same query service. Only the timed path uses the shared
 * contador and resetaMotoristas state, which decides when a null "reset" event is sent before the
 * list.
 */
using Aplicacao.Geral.Componente.Utils;
using Dominio.Veiculos.Contratos.Aplicacao;
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using Dalnolia.Infra.RabbitMQ.interfaces;
using RabbitMQ.Client;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Dominio.Veiculos.Eventos
{
    public class EventosMotoristasAplicacao : IDisposable
    {
        private readonly Action<MotoristaEvento> _handler;
        private readonly IVeiculosConsultaServico _consulta;
        private readonly IModel subTempoRealMotorista;
        private int contador = 0;
        /// <summary>
        /// When true, the next timed reload calls the handler with null before sending the drivers,
        /// and then clears the flag.
        /// </summary>
        private bool resetaMotoristas = false;

        private void RecarregaMotoristas()
        {
            try
            {
                var lstMotoristas = _consulta.CarregarTodasSessoesLogadasMotorista().ToList();
                if (resetaMotoristas)
                {
                    // A null event precedes the full list, so receivers can drop entries they
                    // already hold before the list is resent.
                    _handler(null);
                    resetaMotoristas = false;
                }
                lstMotoristas.ToList().ForEach(x =>
                {
                    // A driver with a code but an empty name is sent with the label "NÃO
                    // CADASTRADO". A session with no driver code keeps its name as is.
                    _handler(new MotoristaEvento()
                    {
                        CodigoVeiculo = x.CodigoVeiculo,
                        Nome = string.IsNullOrEmpty(x.NomeMotorista) && !string.IsNullOrEmpty(x.CodigoMotorista) ? "NÃO CADASTRADO" : x.NomeMotorista,
                        CodigoMotorista = x.CodigoMotorista,
                        Matricula = x.Matricula
                    });
                });
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            // Rescheduling sits outside the try, so the loop keeps running after a failed query.
            // Each run queues the next one and returns at once.
            Task.Run(() =>
            {
                System.Threading.Thread.Sleep(TimeSpan.FromMinutes(5));
                // Trace: contador is 0, then 1, then 2 after the 5- and 10-minute reloads. At 15
                // minutes it resets to 0, the null is sent, and the increment makes it 1. After
                // that, every second cycle resets.
                if (contador >= 2)
                {
                    resetaMotoristas = true;
                    contador = 0;
                }
                RecarregaMotoristas();
                contador++;
            });
        }

        private readonly object obj = new object();
        public EventosMotoristasAplicacao(Action<MotoristaEvento> handler, IVeiculosConsultaServico consulta, IConnectionRabbitMQ connectionRabbitMQ)
        {
            _handler = handler;
            _consulta = consulta;
            RecarregaMotoristas();
            subTempoRealMotorista = connectionRabbitMQ.Subscribe(InfraEstrutura.MetodosExtensao.Descricao(TipoMQ.VeiculosAtivosMotoristaDesacopladoReceptor), (message) =>
            {
                lock (obj)
                {
                    // The message body is ignored. Each message triggers a full reload without a
                    // null reset event.
                    var lstMotoristas = consulta.CarregarTodasSessoesLogadasMotorista();
                    foreach (var vei in lstMotoristas)
                    {
                        handler(new MotoristaEvento()
                        {
                            CodigoVeiculo = vei.CodigoVeiculo,
                            CodigoMotorista = vei.CodigoMotorista,
                            Matricula = vei.Matricula,
                            Nome = string.IsNullOrEmpty(vei.NomeMotorista) && !string.IsNullOrEmpty(vei.CodigoMotorista) ? "NÃO CADASTRADO" : vei.NomeMotorista
                        });
                    }
                }
            });
        }

        #region IDisposable implementation
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                subTempoRealMotorista.Dispose();
            }
        }

        ~EventosMotoristasAplicacao()
        {
            // The finalizer passes false, so the subscription is released only through an explicit
            // Dispose.
            Dispose(false);
        }

        #endregion IDisposable implementation
    }
}
