using System.Web;
using Unity;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.Tasks;
using Contexto.Comum.Mapeamentos;

namespace Area.Comum.Ioc
{
    public class ContainerDados
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            var comumConsultaServicoDados = containerAtual.Resolve<IComumConsultaServicoDados>();
            TaskRecycleCacheComum.CreateInstance(comumConsultaServicoDados);

            return containerAtual;
        }
    }
}
