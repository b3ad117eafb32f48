using RalriLio.Processo;
using Dominio.Operacao.Contratos.Dados;
using Dominio.Operacao.Eventos;
using Dominio.Operacao.Helpers;
using Dominio.Operacao.Servicos.Dados;
using InfraEstrutura.Geral;
using Dalnolia.Infra.RabbitMQ.interfaces;
using Unity;
using System.Linq;
using System.Web.Http;

namespace Area.Operacao.Ioc
{
  /// <summary>
  /// Unity wiring for the data layer: ralrilio cache, event lines, operations list and bridge
  /// connector.
  /// </summary>
  public class ContainerDados
  {
    public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
    {
      ICacheRedis redis = containerAtual.Resolve<ICacheRedis>();

      // The shared OperacaoRalriLioCache.Instancia is registered, so every resolve below returns
      // that one object.
      containerAtual.RegisterInstance<IOperacaoRalriLioCache>(OperacaoRalriLioCache.Instancia);
      var operacoesRalriLioCache = containerAtual.Resolve<IOperacaoRalriLioCache>();

      var operacoesDados = containerAtual.Resolve<IOperacaoConsultaServicoDados>();

      Dalnolia.Infra.RabbitMQ.interfaces.IConnectionRabbitMQ _rabbitmq = containerAtual.Resolve<Dalnolia.Infra.RabbitMQ.interfaces.IConnectionRabbitMQ>();
      Dominio.Operacao.Eventos.LinhasEventos.Instance(_rabbitmq);

      // The null-conditional leaves Operacoes null when CarregarOperacoes returns null.
      HelperOperacoes.Operacoes = operacoesDados.CarregarOperacoes()?.ToList();
      Dominio.Operacao.Tasks.ReciclarLogElmahTask.CreateInstance(24, System.IO.Path.Combine(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath ?? "", "App_Data"));


      // The connector is only built here; it is not stored or used later in this method.
      BridgeConector conector = new RalriLio.Processo.BridgeConector(operacoesRalriLioCache, operacoesDados, redis,_rabbitmq);


      return containerAtual;
    }
  }
}
