/*
 * Periodically loads vehicle status from the data service and publishes the whole collection as
 * one message on the status queue. It keeps a single instance created under a lock by
 * CreateInstance, and Instance returns null before that. The first run is fixed at five minutes
 * after creation, and the repeat interval comes from the TempoAtualizacaoStatusMinutos setting.
 */
using Dominio.Veiculos.Contratos.Dados;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Tasks;
using Dominio.Veiculos.ObjetoValor;
using System;
using System.Collections.Generic;
using System.Configuration;
using Dalnolia.Infra.RabbitMQ.interfaces;

namespace Dominio.Veiculos.Tasks
{
    public class TaskSendStatusEventDb : RastreamentoTask
    {
        public int FirstExecution { get; set; } 

        public int Interval { get; set; }

        private readonly IVeiculosConsultaServicoDados _veiculosConsulta;
        private readonly IConnectionRabbitMQ _connectioRabbitMq;


        //Singleton
        private static readonly object _lock = new object();
        private static TaskSendStatusEventDb instance = null;

        public static TaskSendStatusEventDb Instance() => instance;

        public static TaskSendStatusEventDb CreateInstance(IVeiculosConsultaServicoDados veiculosConsulta, IConnectionRabbitMQ conn)
        {
            lock (_lock)
            {
                if (instance == null)
                    instance = new TaskSendStatusEventDb(veiculosConsulta, conn);

                return instance;
            }
        }

        private TaskSendStatusEventDb(IVeiculosConsultaServicoDados comumConsulta, IConnectionRabbitMQ conn)
        {
            _veiculosConsulta = comumConsulta;
            _connectioRabbitMq = conn;
            Init();
        }

        private void Init()
        {
            // Five minutes taken as the difference of two clock reads, which gives about 300000
            // ms.
            FirstExecution = (int)(DateTime.Now.AddMinutes(5) - DateTime.Now).TotalMilliseconds;

            int.TryParse(ConfigurationManager.AppSettings["TempoAtualizacaoStatusMinutos"], out int timeMinutos);

            // A missing, non-numeric, zero or negative setting falls back to 5 minutes. For
            // example, 15 gives 900000 ms and an unset value gives 300000 ms.
            Interval = (int)new TimeSpan(0, timeMinutos > 0 ? timeMinutos : 5, 0).TotalMilliseconds;

            this.ConfigurarTimer(FirstExecution, Interval);
        }

        public override void run(object stateInfo)
        {
            try
            {
                var status = _veiculosConsulta.CarregarStatusVeiculos();

                // A new publisher is opened and disposed on each run, and the whole status
                // collection goes out as a single message.
                using (IPublishRabbitMQ prodVeiculo = _connectioRabbitMq.CreatePublish(TipoMQ.StatusVeiculo.Descricao()))
                {
                    prodVeiculo.SendMessage<IEnumerable<StatusAtualizacao>>(status);
                }
               
            }
            catch (Exception ex)
            {
                // Errors from loading or publishing are logged and not rethrown.
                Logger.Error(ex);
            }
        }

    }
}
