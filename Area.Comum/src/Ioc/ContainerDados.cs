/*
 * Starts the common cache-recycle task and the Elmah log recycle task, then fills the static
 * ConfiguracoesAdmin settings from appSettings. The container is only read and is returned as is.
 */
using System;
using System.Configuration;
using System.Web;
using Unity;
using Area.Comum.Models;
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
            // When ApplicationPhysicalPath is null, ?? "" makes Path.Combine yield the relative
            // path "App_Data".
            ReciclarLogElmahTask.CreateInstance(24, Path.Combine(HostingEnvironment.ApplicationPhysicalPath ?? "", "App_Data"));

            // Convert.ToInt32 turns a missing key (null) into 0 and throws FormatException on
            // non-numeric text, so an absent setting quietly becomes 0.
            ConfiguracoesAdmin.Configuracoes = new ConfiguracaoEstatica
            {
                QuantidadeMinima = Convert.ToInt32(ConfigurationManager.AppSettings["QuantidadeMinima"]),
                QuantidadeMaxima = Convert.ToInt32(ConfigurationManager.AppSettings["QuantidadeMaxima"]),
                IntevaloHorasPontosHistorico = Convert.ToInt32(ConfigurationManager.AppSettings["IntevaloHorasPontosHistorico"]),
                TentativasBuscaPontosHistorico = Convert.ToInt32(ConfigurationManager.AppSettings["TentativasBuscaPontosHistorico"])
            };

            return containerAtual;
        }
    }
}
