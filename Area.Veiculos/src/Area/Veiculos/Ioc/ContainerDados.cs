/*
 * Resolves the RabbitMQ connection and the vehicle data service, then initialises the driver
 * events with both. When HabilitaEventoStatusViaBanco parses as true, it also starts the task that
 * sends status events from the database. No registrations are added.
 */
using Dominio.Veiculos.Contratos.Dados;
using Dominio.Veiculos.Eventos;
using Dominio.Veiculos.Tasks;
using Dalnolia.Infra.RabbitMQ.interfaces;
using Unity;
using System.Configuration;

namespace Area.Veiculos.Ioc
{
    public class ContainerDados
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            IConnectionRabbitMQ conexaoRabbitMQ = containerAtual.Resolve<IConnectionRabbitMQ>();
            IVeiculosConsultaServicoDados veiculosConsultaServicoDados = containerAtual.Resolve<IVeiculosConsultaServicoDados>();

            EventosMotoristasDados.Instance(conexaoRabbitMQ, veiculosConsultaServicoDados);

            bool HabilitaEventoStatusViaBanco = false;
            // A missing or unparsable setting leaves false, so the status task stays off.
            bool.TryParse(ConfigurationManager.AppSettings["HabilitaEventoStatusViaBanco"], out HabilitaEventoStatusViaBanco);
            if (HabilitaEventoStatusViaBanco)
                TaskSendStatusEventDb.CreateInstance(veiculosConsultaServicoDados, conexaoRabbitMQ);

            return containerAtual;
        }
    }
}
