/*
 * At container setup, this starts two background tasks and gives each one services resolved from
 * its own child container. It then returns the parent container unchanged. The data registrations
 * must already exist in containerAtual, because resolving an unregistered interface throws.
 */
using Contexto.EditorRotas.DB;
using Dominio.EditorRotas.Contratos.Dados;
using Dominio.EditorRotas.Task;
using InfraEstrutura.Geral.CQRS.Comando;
using Unity;

namespace Area.EditorRotas.Ioc
{
    public class ContainerDados
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            //inicializar threads, cada uma com seus serviços (e seu contexto), pois rodam ao mesmo tempo
            var escopoPacmans = containerAtual.CreateChildContainer();
            CriacaoPacmansTask.CreateInstace(escopoPacmans.Resolve<RepositorioComandoDominioGenerico<ContextoEditorRotas>>(), escopoPacmans.Resolve<IEditorRotasConsultaServicoDados>());
            var escopoAtivacao = containerAtual.CreateChildContainer();
            AtivacaoRotaTask.CreateInstace(escopoAtivacao.Resolve<IEditorRotasComandoServicoDados>(), escopoAtivacao.Resolve<IEditorRotasConsultaServicoDados>());

            // The parent container is returned exactly as received, so callers can keep
            // configuring it.
            return containerAtual;
        }
    }
}
