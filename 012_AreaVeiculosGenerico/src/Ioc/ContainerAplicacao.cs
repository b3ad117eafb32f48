using Dominio.VeiculosGenerico.Contratos.Aplicacao;
using InfraEstrutura;
using Dalnolia.Infra.RabbitMQ;
using Dalnolia.Infra.RabbitMQ.interfaces;
using Unity;
using Dominio.VeiculosGenerico.Tasks;

namespace Area.VeiculosGenerico.Ioc
{
    public class ContainerAplicacao
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            var conteinerAtual = containerAtual.RegisterInstance<IConnectionRabbitMQ>(new ConnectionRabbitMQ());
            
            var _servico = conteinerAtual.Resolve<IVeiculosGenericoConsultaServico>();

            TaskRecycleCacheHelperAlarmeEvento.CreateInstance(_servico);

            TaskRecycleCacheHelperVeiculosGrid.CreateInstance(_servico);

            TaskRecycleCacheVeiculoAlarme.CreateInstance(_servico);

            return conteinerAtual;
        }
    }
}
