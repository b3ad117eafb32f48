using System.Web;
using Unity;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.Tasks;
using Contexto.Comum.Mapeamentos;
using Area.Comum.Tasks;
using System.IO;
using System.Web.Hosting;

namespace Area.Comum.Ioc
{
    public class ContainerDados
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            var comumConsultaServicoDados = containerAtual.Resolve<IComumConsultaServicoDados>();
            TaskRecycleCacheComum.CreateInstance(comumConsultaServicoDados);
            ReciclarLogElmahTask.CreateInstance(24, Path.Combine(HostingEnvironment.ApplicationPhysicalPath ?? "", "App_Data"));

            return containerAtual;
        }
    }
}
