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
            //inicializar threads
            var consulta = containerAtual.Resolve<IEditorRotasConsultaServicoDados>();
            CriacaoPacmansTask.CreateInstace(containerAtual.Resolve<RepositorioComandoDominioGenerico<ContextoEditorRotas>>(), consulta);
            AtivacaoRotaTask.CreateInstace(containerAtual.Resolve<IEditorRotasComandoServicoDados>(), consulta);

            return containerAtual;
        }
    }
}
