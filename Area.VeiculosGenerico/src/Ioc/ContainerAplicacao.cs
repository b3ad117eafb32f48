using Dominio.VeiculosGenerico.Contratos.Aplicacao;
using InfraEstrutura;
using Dalnolia.Infra.RabbitMQ;
using Dalnolia.Infra.RabbitMQ.interfaces;
using Unity;
using Dominio.VeiculosGenerico.Tasks;
using Dominio.VeiculosGenerico.Eventos;

namespace Area.VeiculosGenerico.Ioc
{
    public class ContainerAplicacao
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            var conteinerAtual = containerAtual.RegisterInstance<IConnectionRabbitMQ>(new ConnectionRabbitMQ());

            // O observador das filas lê a conexão do RabbitMQ ao ser criado: precisa dela antes que
            // uma conexão SignalR registre o primeiro UsuarioVeiculoSignal.
            DBClientMQObservable.Instance(conteinerAtual.Resolve<IConnectionRabbitMQ>());
            
            var _servico = conteinerAtual.Resolve<IVeiculosGenericoConsultaServico>();

            TaskRecycleCacheHelperAlarmeEvento.CreateInstance(_servico);

            TaskRecycleCacheHelperVeiculosGrid.CreateInstance(_servico);

            TaskRecycleCacheVeiculoAlarme.CreateInstance(_servico);

            return conteinerAtual;
        }
    }
}
