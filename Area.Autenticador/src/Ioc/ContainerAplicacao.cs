/*
 * Resolves the authenticator query and command application services from the container and uses
 * them to start two login-event summarization tasks, one every 5 minutes and one every 60. The
 * container itself is returned unchanged.
 */
using Area.Autenticador.Tasks;
using Dominio.Autenticador.Contratos.Aplicacao;
using Unity;

namespace Area.Autenticador.Ioc
{
    public class ContainerAplicacao
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            //inicializar threads (intervalos em minutos)
            var servicoConsulta = containerAtual.Resolve<IAutenticadorConsultaServico>();
            var servicoComando = containerAtual.Resolve<IAutenticadorComandoServico>();
            // Resolve throws if either service is not registered yet, so this must run after the
            // container's registrations are done.
            SumarizacaoEventosLoginTask.CreateInstance(5, servicoConsulta, servicoComando);
            SumarizacaoEventosLoginLogoutTask.CreateInstance(60, servicoConsulta, servicoComando);

            return containerAtual;
        }
    }
}
