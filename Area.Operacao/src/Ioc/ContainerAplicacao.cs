/*
 * Registers three Web API controllers as ApiController implementations, then resolves cache,
 * query-service and RabbitMQ dependencies from the same container to build shared static
 * instances. Those dependencies must already be registered before ConfigurarContainer runs.
 * BusMQObservable is created first, then the static operations list is loaded, then the cache
 * observer is created.
 */
using Area.Operacao.Controllers.Api;
using Area.Operacao.Controllers.ListaExclusao.Api;
using RalriLio.Processo;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.Contratos.Dados;
using Dominio.Operacao.Eventos;
using Dominio.Operacao.Helpers;
using InfraEstrutura.Geral;
using Dalnolia.Infra.RabbitMQ.interfaces;
using Unity;
using Unity.Lifetime;
using System.Web.Http;
using Dominio.Operacao.Servicos.Dados;
using Contexto.Comum.Entidades;

namespace Area.Operacao.Ioc
{
  public class ContainerAplicacao
  {

    public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
    {
      // HierarchicalLifetimeManager keeps one instance per container and a separate one per child
      // container.
      containerAtual.RegisterType<ApiController, JornadaController>(new HierarchicalLifetimeManager());
      containerAtual.RegisterType<ApiController, ListaExclusaoComandoController>(new HierarchicalLifetimeManager());
      containerAtual.RegisterType<ApiController, ListaExclusaoConsultaController>(new HierarchicalLifetimeManager());

      var containerDados = containerAtual.Resolve<ICache>();
      var comumConsultaService = containerAtual.Resolve<IComumConsultaServico>();
      var operacoesConsultaService = containerAtual.Resolve<IOperacaoConsultaServico>();
      var operacoesCache = containerAtual.Resolve<IOperacaoCache>();
      var rabbitmq = containerAtual.Resolve<IConnectionRabbitMQ>();


      Dominio.Operacao.Eventos.BusMQObservable.CreateInstance(operacoesConsultaService, operacoesCache, comumConsultaService, rabbitmq);

      // HelperOperacoes.Operacoes is static, so this assignment replaces any list set earlier,
      // such as the one ContainerDados assigns.
      HelperOperacoes.Operacoes = operacoesConsultaService.CarregarOperacoes();

      BusOperacaoCacheObserver.CreateInstance(containerDados, comumConsultaService, operacoesConsultaService, operacoesCache);
      return containerAtual;
    }
  }
}
